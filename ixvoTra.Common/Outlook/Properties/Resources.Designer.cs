namespace ixvoTra.Common.Outlook.Properties {
    using System.Diagnostics;


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ixvoTra.Common.Outlook.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

       
        public static System.Drawing.Bitmap AddFilingTemplate {
            get {
                object obj = ResourceManager.GetObject("AddFilingTemplate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
       
        public static System.Drawing.Bitmap CheckMark_43x45 {
            get {
                object obj = ResourceManager.GetObject("CheckMark_43x45", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
      
        public static string EULA {
            get {
                return ResourceManager.GetString("EULA", resourceCulture);
            }
        }

    
        public static System.Drawing.Bitmap FiledIcon_x16 {
            get {
                object obj = ResourceManager.GetObject("FiledIcon_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
       
        public static System.Drawing.Bitmap MessageSave {
            get {
                object obj = ResourceManager.GetObject("MessageSave", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        
        public static System.Drawing.Bitmap MessageSend {
            get {
                object obj = ResourceManager.GetObject("MessageSend", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
      
        public static System.Drawing.Bitmap ShareLocation_x16 {
            get {
                object obj = ResourceManager.GetObject("ShareLocation_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
       
        public static System.Drawing.Bitmap UnshareLocation_x16 {
            get {
                object obj = ResourceManager.GetObject("UnshareLocation_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
