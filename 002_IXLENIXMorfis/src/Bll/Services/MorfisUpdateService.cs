using IXLENIX.Morfis.Bll.Properties;
using IXLENIX.Morfis.Bll.Web;
using IXLENIX.Morfis.Dal;
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Security;

namespace IXLENIX.Morfis.Bll.Services
{
    public class MorfisUpdateService : IDisposable
    {
        private MorfisServiceClient _morfisClient;

        public MorfisUpdateService()
        {
            MakeDataBackup = true;
        }

        /// <summary>
        /// Hace una copia de respaldo antes de actualizar
        /// </summary>
        public bool MakeDataBackup { get; set; }

        public void Dispose()
        {
            // Close on a faulted channel throws, so faulted clients are aborted instead.
            if (_morfisClient?.State != CommunicationState.Closed)
            {
                if (_morfisClient?.State != CommunicationState.Faulted)
                {
                    _morfisClient?.Close();
                }
                else
                {
                    _morfisClient.Abort();
                }
            }
            _morfisClient = null;
        }

        /// <param name="dataDirectory">Directorio en el que se almacenan los xml</param>
        /// <param name="userName">Nombre de usuario del servidor de MORFIS</param>
        /// <param name="password"></param>
        public void UpdateMorfis(string dataDirectory, string userName, string password)
        {
            if (!Directory.Exists(dataDirectory))
            {
                // Missing folder is reported as DriveNotFoundException even though the drive may
                // exist.
                throw new DriveNotFoundException("La carpeta no existe");
            }

            if (string.IsNullOrEmpty(userName))
            {
                throw new ArgumentException("El nombre de usuario es requerido.", "userName");
            }

            try
            {
                //Fuerza la validación del certificado
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback((sender, certificate, chain, sslPolicyErrors) =>
                {
                    //Si el certificate es validado por la entidad certificadora correcta y no hay errores en el certificado
                    if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                    {
                        return true;
                    }

                    //Si son diferentes los huellas digitales y sin errores de SSL, no se pudo validar el certificado
                    string certificateHash = Settings.Default.MorfisCertificateHash.ToUpper();
                    string serverCertificateHash = certificate.GetCertHashString().ToUpper();

                    if (string.IsNullOrWhiteSpace(certificateHash))
                    {
                        // Throwing here aborts the TLS handshake, which surfaces as a
                        // communication error rather than this message.
                        throw new UpdateServiceException("El HASH del certificado del servicio web de MORFIS no se encontró en la configuración");
                    }
                    return serverCertificateHash == certificateHash;
                });

                // A client left by an earlier call is closed before it is replaced.
                Dispose();
                _morfisClient = new MorfisServiceClient();
                string fileName = $"{dataDirectory}\\dsMORFIS.xml";

                _morfisClient.ClientCredentials.UserName.UserName = userName;
                // Throws before any call, so a null password never reaches the service.
                _morfisClient.ClientCredentials.UserName.Password = password ?? throw new System.ArgumentNullException(nameof(password));

                // Data is fetched before touching the local file, so a failed call leaves the
                // existing XML intact.
                MorfisDataSet newMorfisDataSet = _morfisClient.GetMorfisData();

                // A first download has no XML to back up yet.
                if (MakeDataBackup && File.Exists(fileName))
                {
                    // Second-resolution timestamp; two updates in the same second collide and Move
                    // throws.
                    string oldFileName = $"{dataDirectory}\\dsMORFIS_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}.xml";
                    File.Move(fileName, oldFileName);
                }

                // Without backup, WriteXml overwrites the existing file.
                newMorfisDataSet.WriteXml(fileName);
                newMorfisDataSet.Dispose();
            }
            catch (EndpointNotFoundException ex)
            {
                throw new UpdateServiceException("El servicio no se encontró.", ex);
            }
            catch (MessageSecurityException ex)
            {
                throw new UpdateServiceException("Error de autenticación, revise nombre de usuario y contraseña", ex);
            }
            catch (CommunicationException ex)
            {
                throw new UpdateServiceException("Error de comunicación red.", ex);
            }
        }
    }
}
