using System;

namespace IXLENIX.Morfis.Bll
{
    /// <summary>
    /// Single instance shared across all events of a run; later updates overwrite earlier values.
    /// </summary>
    public class ProcessBookEventArg : EventArgs
    {
        readonly int _totalSteps;

        public ProcessBookEventArg(int totalSteps)
        {
            CurrentStep = 0;
            _totalSteps = totalSteps;
        }

        public ProcessBookEventArg(int currentStep, int totalSteps)
        {
            CurrentStep = currentStep;
            _totalSteps = totalSteps;
        }

        /// <summary>
        /// Cantidad de archivos procesados o pasos ya procesados || Completado exitosamente
        /// </summary>
        public int CurrentStep { get; set; }

        /// <summary>
        /// Cantidad total de archivos a procesar o total de pasos para procesar
        /// </summary>
        public int TotalSteps { get { return _totalSteps; } }

        /// <summary>
        /// Devuelve el nombre del paso que se está procesando
        /// </summary>
        public string StepName
        {
            get
            {
                string retVal = "";
                // Zero means no step has started yet.
                if (CurrentStep == 0)
                {
                    retVal = "En espera ...";
                }
                else if ((CurrentStep > 0) & (CurrentStep < TotalSteps - ProcesarAnexos.FIXED_SUBPROCESS_COUNT))
                {
                    retVal = "Procesando " + BookName + "[" + SheetName + "]";
                }

                return retVal;
            }
        }

        /// <summary>
        /// Devuelve el progreso de todos los pasos en tuplas entre cero y uno
        /// </summary>
        public float Progress
        {
            get
            {
                // Guards against division by zero when no steps are set.
                if (_totalSteps == 0)
                {
                    return 0;
                }
                if (CurrentStep >= _totalSteps)
                {
                    return 1;
                }
                else
                {
                    // For 3 books, total 8; after step 2 progress is 0.25.
                    return (float)CurrentStep / _totalSteps;
                }
            }
        }

        /// <summary>
        /// Devuelve el nombre del libro que se está procesando
        /// </summary>
        public string BookName { get; set; }

        /// <summary>
        /// Devuelve el nombre de la hoja que se está procesando
        /// </summary>
        public string SheetName { get; set; }

        /// <summary>
        /// La celda que se está procesando ej: A1, C100
        /// </summary>
        public string Cell { get; set; }

        /// <summary>
        /// Devuelve el mensaje del paso que se está procesando
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// El tipo de mensaje del evento
        /// </summary>
        public MessageType MessageType { get; set; }
    }
}
