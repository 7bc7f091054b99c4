namespace ixvoTra.Common {
    using System.Diagnostics;


    /// <summary>
    /// Messages of the licence dialog frmSerial (Strings.resx).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ixvoTra.Common.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ActivationAlreadyImported {
            get {
                return ResourceManager.GetString("ActivationAlreadyImported", resourceCulture);
            }
        }

        internal static string ActivationRequestSent {
            get {
                return ResourceManager.GetString("ActivationRequestSent", resourceCulture);
            }
        }

        internal static string EmailSent {
            get {
                return ResourceManager.GetString("EmailSent", resourceCulture);
            }
        }

        internal static string LicenseoOfflineImportSucc {
            get {
                return ResourceManager.GetString("LicenseoOfflineImportSucc", resourceCulture);
            }
        }

        internal static string LicenseoOfflineImportTitle {
            get {
                return ResourceManager.GetString("LicenseoOfflineImportTitle", resourceCulture);
            }
        }

        internal static string NoRegisterSerial {
            get {
                return ResourceManager.GetString("NoRegisterSerial", resourceCulture);
            }
        }

        internal static string NoRegisterSerialExpire {
            get {
                return ResourceManager.GetString("NoRegisterSerialExpire", resourceCulture);
            }
        }

        internal static string NoRegisterSerialMachine {
            get {
                return ResourceManager.GetString("NoRegisterSerialMachine", resourceCulture);
            }
        }

        internal static string NoRegisterSerialNoReaccess {
            get {
                return ResourceManager.GetString("NoRegisterSerialNoReaccess", resourceCulture);
            }
        }

        internal static string NoRegisterSerialTitle {
            get {
                return ResourceManager.GetString("NoRegisterSerialTitle", resourceCulture);
            }
        }

        internal static string NotActiveRegistered {
            get {
                return ResourceManager.GetString("NotActiveRegistered", resourceCulture);
            }
        }

        internal static string PersistIPReconnectFail {
            get {
                return ResourceManager.GetString("PersistIPReconnectFail", resourceCulture);
            }
        }

        internal static string PersistIPReconnectInternal {
            get {
                return ResourceManager.GetString("PersistIPReconnectInternal", resourceCulture);
            }
        }

        internal static string PersistIPReconnectOk {
            get {
                return ResourceManager.GetString("PersistIPReconnectOk", resourceCulture);
            }
        }

        internal static string PersistIPReconnectTitle {
            get {
                return ResourceManager.GetString("PersistIPReconnectTitle", resourceCulture);
            }
        }

        internal static string RegisteredOkFree {
            get {
                return ResourceManager.GetString("RegisteredOkFree", resourceCulture);
            }
        }

        internal static string RegisteredTitle {
            get {
                return ResourceManager.GetString("RegisteredTitle", resourceCulture);
            }
        }

        internal static string RegisteredTitleShort {
            get {
                return ResourceManager.GetString("RegisteredTitleShort", resourceCulture);
            }
        }

        internal static string RequestForSupport {
            get {
                return ResourceManager.GetString("RequestForSupport", resourceCulture);
            }
        }

        internal static string SerialIsFullyUsed0 {
            get {
                return ResourceManager.GetString("SerialIsFullyUsed0", resourceCulture);
            }
        }

        internal static string SerialIsFullyUsed1 {
            get {
                return ResourceManager.GetString("SerialIsFullyUsed1", resourceCulture);
            }
        }
    }
}
