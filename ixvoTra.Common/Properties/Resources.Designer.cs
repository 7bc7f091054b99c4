namespace ixvoTra.Common.Properties {
    using System.Diagnostics;


    /// <summary>
    /// The common library's images and texts (Resources.resx); every image is a blank placeholder.
    /// </summary>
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ixvoTra.Common.Properties.Resources", typeof(Resources).Assembly);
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

        public static string CommonLocation {
            get {
                return ResourceManager.GetString("CommonLocation", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap Danger_x16 {
            get {
                object obj = ResourceManager.GetObject("Danger_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Delete_x16 {
            get {
                object obj = ResourceManager.GetObject("Delete_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Edit_x16 {
            get {
                object obj = ResourceManager.GetObject("Edit_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Exit_x16 {
            get {
                object obj = ResourceManager.GetObject("Exit_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap FiledIcon_x16 {
            get {
                object obj = ResourceManager.GetObject("FiledIcon_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap FilterVert_x16 {
            get {
                object obj = ResourceManager.GetObject("FilterVert_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Help_x16 {
            get {
                object obj = ResourceManager.GetObject("Help_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap ixvoTra_x64 {
            get {
                object obj = ResourceManager.GetObject("ixvoTra_x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Location_20x15 {
            get {
                object obj = ResourceManager.GetObject("Location_20x15", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string LocationNotAvailable {
            get {
                return ResourceManager.GetString("LocationNotAvailable", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap Lock_x11 {
            get {
                object obj = ResourceManager.GetObject("Lock_x11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Lock_x16 {
            get {
                object obj = ResourceManager.GetObject("Lock_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Logo_212x60 {
            get {
                object obj = ResourceManager.GetObject("Logo_212x60", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap ProgressGreen_x16 {
            get {
                object obj = ResourceManager.GetObject("ProgressGreen_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap ProgressRoller_x32 {
            get {
                object obj = ResourceManager.GetObject("ProgressRoller_x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Remove_x16 {
            get {
                object obj = ResourceManager.GetObject("Remove_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string SharedLocation {
            get {
                return ResourceManager.GetString("SharedLocation", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap SharedLocation_x11 {
            get {
                object obj = ResourceManager.GetObject("SharedLocation_x11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Templates_x16 {
            get {
                object obj = ResourceManager.GetObject("Templates_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Unlocked_x16 {
            get {
                object obj = ResourceManager.GetObject("Unlocked_x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string UserLocation {
            get {
                return ResourceManager.GetString("UserLocation", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap UserLocation_x11 {
            get {
                object obj = ResourceManager.GetObject("UserLocation_x11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap UserRef {
            get {
                object obj = ResourceManager.GetObject("UserRef", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap WrongLocation_x11 {
            get {
                object obj = ResourceManager.GetObject("WrongLocation_x11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
