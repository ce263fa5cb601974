namespace IXLENIX.Morfis.Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IXLENIX.Morfis.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ErrorGnuPgNotFound {
            get {
                return ResourceManager.GetString("ErrorGnuPgNotFound", resourceCulture);
            }
        }
        
        internal static string InfoGnuPgNotFound {
            get {
                return ResourceManager.GetString("InfoGnuPgNotFound", resourceCulture);
            }
        }
        
        internal static string InfoMorfisOutdated {
            get {
                return ResourceManager.GetString("InfoMorfisOutdated", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap tool_add {
            get {
                object obj = ResourceManager.GetObject("tool_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tool_encrypt {
            get {
                object obj = ResourceManager.GetObject("tool_encrypt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tool_open {
            get {
                object obj = ResourceManager.GetObject("tool_open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tool_process {
            get {
                object obj = ResourceManager.GetObject("tool_process", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tool_remove {
            get {
                object obj = ResourceManager.GetObject("tool_remove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tool_update {
            get {
                object obj = ResourceManager.GetObject("tool_update", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
