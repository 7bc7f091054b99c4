/*
 * Loads, fills with defaults, saves and merges the application's settings, which are kept as two
 * XML files under the roaming application data folder: a per-user config.xml and a shared
 * commonconfig.xml. Each file has its own lazily loaded static instance. Loading goes through
 * Serializer, which deserializes under a per-file lock, fills gaps with SoftInitilization and may
 * write the file back. Save chooses the file and lock from the private bIsCommon flag.
 * SetRemoteConfig can replace the common instance with XML from ImpactClient and store it, and
 * Merge, which needs both instances loaded, copies common settings and locations into the local
 * instance once and saves it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;
using Impact;

namespace ixvoTra.Common
{
    /// <summary>
    /// One class serves both the local and the common settings, with separate cached instances,
    /// paths and locks. Public fields and non-ignored properties become XML elements, so renaming a
    /// public member changes the file format and drops that value from existing files.
    /// </summary>
    [Serializable()]
    public class OldConfiguration
    {
        /// <summary>
        /// Public constant that nothing in this class reads.
        /// </summary>
        public const string _sDalvemexProcessName = "ixvoTra Search";
        /// <summary>
        /// Private, so XmlSerializer neither writes nor reads it and every deserialized instance
        /// starts with false. RefreshLocal, RefreshCommon, Serializer and SetRemoteConfig set it
        /// after loading, and Save uses it to pick both the target file and the lock.
        /// </summary>
        private bool bIsCommon;

        #region Static fields
        /// <summary>
        /// Config File Full Path (Appdata)
        /// </summary>
        public static readonly string _sConfigFullpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DALVEMEX\\eFileInteract\\config.xml";
        /// <summary>
        /// Common Config File Full Path (Appdata)
        /// </summary>
        public static readonly string _sCommonConfigFullpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DALVEMEX\\eFileInteract\\commonconfig.xml";
        /// <summary>
        /// Addin Log Path (LocalAppdata)
        /// </summary>
        public static readonly string _sAddinLogPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Dalvemex\\eFileInteract.log";
        /// <summary>
        /// Dalvemex Log Path (LocalAppdata)
        /// </summary>
        public static readonly string _sDalvemexLogPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Dalvemex\\eFileSearch.log";
        /// <summary>
        /// Tracer Name for Addin Log
        /// </summary>
        public static readonly string _sAddinLogTracerName = "OutlookAddin";
        /// <summary>
        /// Tracer Name for Dalvemex Log
        /// </summary>
        public static readonly string _sDalvemexLogTracerName = "DalvemexProcess";
        /// <summary>
        /// Never assigned here; Serializer copies it into sInstallationPath when a loaded file has
        /// none, so it must be set before the first load for that case to store a real path.
        /// </summary>
        public static string _sDefaultInstallationPath;
        /// <summary>
        /// Remote config was set flag
        /// </summary>
        public static bool bRemoteConfigWasSet = false;
        /// <summary>
        /// Merge with commonconfig was done flag
        /// </summary>
        public static bool bMergeWasDone = false;
        /// <summary>
        /// Reference date
        /// </summary>
        public static DateTime dtReferenceDate;

        /// <summary>
        /// Lock object for threadsafety
        /// </summary>
        public static Object oConfigFileLock = new Object();
        /// <summary>
        /// Guards commonconfig.xml the way oConfigFileLock guards config.xml. Serializer and Save
        /// must use the lock that matches the file so reads and writes of one file never overlap.
        /// </summary>
        public static Object oCommonConfigFileLock = new Object();
        #endregion

        #region Serialized properties
        /// <summary>
        /// Each setting is stored twice over: the LockableParameter wrapper field is what reaches
        /// the XML, and the plain property beside it is XmlIgnore so the value is not written a
        /// second time.
        /// </summary>
        [XmlElement]
        public LockableParameter<bool> _bHideSplashscreen;
        /// <summary>
        /// Convenience accessor over the wrapper above; code reads and writes settings through
        /// these properties while the XML holds the wrappers.
        /// </summary>
        [XmlIgnore]
        public bool bHideSplashscreen
        {
            get
            {
                // Creates the wrapper on first read so a file without this element still yields a
                // value. Here the wrapper's own default is used, while SoftInitilization gives
                // this setting an explicit false.
                if (_bHideSplashscreen == null) _bHideSplashscreen = new LockableParameter<bool>();
                return _bHideSplashscreen.Value;
            }
            set
            {
                // The setter does not create the wrapper; it relies on the getter or
                // SoftInitilization having done so first.
                _bHideSplashscreen.Value = value;
            }
        }

        [XmlElement]
        public LockableParameter<bool> _bAllowUserRef;
        [XmlIgnore]
        public bool bAllowUserRef
        {
            get
            {
                // Default true, matching SoftInitilization, so a file without this element allows
                // user references.
                if (_bAllowUserRef == null) _bAllowUserRef = new LockableParameter<bool>(true);
                return _bAllowUserRef.Value;
            }
            set
            {
                _bAllowUserRef.Value = value;
            }
        }

        /// <summary>
        /// No XmlElement attribute, yet as a public field it is still serialized as an element like
        /// the fields above.
        /// </summary>
        public LockableParameter<bool> _bUserRefMandatory;
        [XmlIgnore]
        public bool bUserRefMandatory
        {
            get
            {
                if (_bUserRefMandatory == null) _bUserRefMandatory = new LockableParameter<bool>(false);
                return _bUserRefMandatory.Value;
            }
            set
            {
                _bUserRefMandatory.Value = value;
            }
        }

        public LockableParameter<bool> _bHideUNC;
        [XmlIgnore]
        public bool bHideUNC
        {
            get
            {
                // Default true, as in SoftInitilization.
                if (_bHideUNC == null) _bHideUNC = new LockableParameter<bool>(true);
                return _bHideUNC.Value;
            }
            set
            {
                _bHideUNC.Value = value;
            }
        }

        public LockableParameter<bool> _bHideFilingConfirmation;
        [XmlIgnore]
        public bool bHideFilingConfirmation
        {
            get
            {
                if (_bHideFilingConfirmation == null) _bHideFilingConfirmation = new LockableParameter<bool>(false);
                return _bHideFilingConfirmation.Value;
            }
            set
            {
                _bHideFilingConfirmation.Value = value;
            }
        }
        
        public LockableParameter<bool> _bPromtForFiledLink;
        [XmlIgnore]
        public bool bPromtForFiledLink
        {
            get
            {
                if (_bPromtForFiledLink == null) _bPromtForFiledLink = new LockableParameter<bool>(false);
                return _bPromtForFiledLink.Value;
            }
            set
            {
                _bPromtForFiledLink.Value = value;
            }
        }

        public LockableParameter<bool> _bDeleteMailAfterFiling;
        [XmlIgnore]
        public bool bDeleteMailAfterFiling
        {
            get
            {
                // Default true in both the getter and SoftInitilization.
                if (_bDeleteMailAfterFiling == null) _bDeleteMailAfterFiling = new LockableParameter<bool>(true);
                return _bDeleteMailAfterFiling.Value;
            }
            set
            {
                _bDeleteMailAfterFiling.Value = value;
            }
        }

        public LockableParameter<bool> _bEnforceFilingOnMailSent;
        [XmlIgnore]
        public bool bEnforceFilingOnMailSent
        {
            get
            {
                // Default true in both places; Merge overwrites this wrapper with the common one.
                if (_bEnforceFilingOnMailSent == null) _bEnforceFilingOnMailSent = new LockableParameter<bool>(true);
                return _bEnforceFilingOnMailSent.Value;
            }
            set
            {
                _bEnforceFilingOnMailSent.Value = value;
            }
        }

        public LockableParameter<FilenameTemplate> _ftFilename;
        [XmlIgnore]
        public FilenameTemplate ftFilename
        {
            get
            {
                // The wrapper may come with no template; SoftInitilization then creates one and
                // fills it when it holds fewer than six items.
                if (_ftFilename == null) _ftFilename = new LockableParameter<FilenameTemplate>();
                return _ftFilename.Value;
            }
            set
            {
                _ftFilename.Value = value;
            }
        }

        public LockableParameter<bool> _bSearchSubfolders;
        [XmlIgnore]
        public bool bSearchSubfolders
        {
            get
            {
                if (_bSearchSubfolders == null) _bSearchSubfolders = new LockableParameter<bool>(true);
                return _bSearchSubfolders.Value;
            }
            set
            {
                _bSearchSubfolders.Value = value;
            }
        }

        public LockableParameter<bool> _bFastDrop;
        [XmlIgnore]
        public bool bFastDrop
        {
            get
            {
                if (_bFastDrop == null) _bFastDrop = new LockableParameter<bool>(false);
                return _bFastDrop.Value;
            }
            set
            {
                _bFastDrop.Value = value;
            }
        }

        public LockableParameter<bool> _bHideSearchScoring;
        [XmlIgnore]
        public bool bHideSearchScoring
        {
            get
            {
                if (_bHideSearchScoring == null) _bHideSearchScoring = new LockableParameter<bool>(false);
                return _bHideSearchScoring.Value;
            }
            set
            {
                _bHideSearchScoring.Value = value;
            }
        }

        /// <summary>
        /// Holds the column order as one string; its format is decided by the code that reads
        /// sColumnsByOrder.
        /// </summary>
        public LockableParameter<string> _sColumnsByOrder;
        [XmlIgnore]
        public string sColumnsByOrder
        {
            get
            {
                if (_sColumnsByOrder == null) _sColumnsByOrder = new LockableParameter<string>();
                return _sColumnsByOrder.Value;
            }
            set
            {
                _sColumnsByOrder.Value = value;
            }
        }

        public LockableParameter<bool> _bAutosave;
        [XmlIgnore]
        public bool bAutosave
        {
            get
            {
                if (_bAutosave == null) _bAutosave = new LockableParameter<bool>();
                return _bAutosave.Value;
            }
            set
            {
                _bAutosave.Value = value;
            }
        }

        public LockableParameter<bool> _bAutosaveForFiled;
        [XmlIgnore]
        public bool bAutosaveForFiled
        {
            get
            {
                if (_bAutosaveForFiled == null) _bAutosaveForFiled = new LockableParameter<bool>();
                return _bAutosaveForFiled.Value;
            }
            set
            {
                _bAutosaveForFiled.Value = value;
            }
        }

        public LockableParameter<string> _sAutosaveLocation;
        [XmlIgnore]
        public string sAutosaveLocation
        {
            get
            {
                if (_sAutosaveLocation == null) _sAutosaveLocation = new LockableParameter<string>();
                return _sAutosaveLocation.Value;
            }
            set
            {
                _sAutosaveLocation.Value = value;
            }
        }

        /// <summary>
        /// Serialized wrapper with no matching property in this class; SoftInitilization creates it
        /// and Merge copies it from the common instance.
        /// </summary>
        public LockableParameter<bool> _bCanChangeLicense;
        [XmlIgnore]
        public bool bShowDropPanel
        {
            get
            {
                // Reads the _bShowDropPanel wrapper declared just below. This setting is not among
                // those Merge copies from the common instance.
                if (_bShowDropPanel == null) _bShowDropPanel = new LockableParameter<bool>();
                return _bShowDropPanel.Value;
            }
            set
            {
                _bShowDropPanel.Value = value;
            }
        }

        public LockableParameter<bool> _bShowDropPanel;
        [XmlIgnore]
        public DropTemplateList dtcDropTemplates
        {
            get
            {
                // The getter creates a wrapper without passing a list, whereas SoftInitilization
                // passes a new DropTemplateList, so which path runs first decides the starting
                // value.
                if (_dtcDropTemplates == null) _dtcDropTemplates = new LockableParameter<DropTemplateList>();
                return _dtcDropTemplates.Value;
            }
            set
            {
                _dtcDropTemplates.Value = value;
            }
        }

        /// <summary>
        /// Drop templates, like _bFastDrop and _bShowDropPanel, stay per-user because Merge does
        /// not copy them.
        /// </summary>
        public LockableParameter<DropTemplateList> _dtcDropTemplates;
        /// <summary>
        /// Sorting column
        /// </summary>
        public string sSortingColumn;
        /// <summary>
        /// Sorting order flag
        /// </summary>
        public bool bSortingAscending;
        /// <summary>
        /// Installation path
        /// </summary>
        public string sInstallationPath;
        /// <summary>
        /// Flag of drop form minimized state
        /// </summary>
        public bool bDropFormMinimized;
        /// <summary>
        /// Drop form left (for mini)
        /// </summary>
        public int iDropFormLeft;
        /// <summary>
        /// Drop form top (for mini)
        /// </summary>
        public int iDropFormTop;
        /// <summary>
        /// Preview hide\show state
        /// </summary>
        public bool bPreviewCollapsed;
        /// <summary>
        /// List of locations
        /// </summary>
        [XmlIgnore]
        public LocationCollection lcLocations;
        /// <summary>
        /// Debug messages enabled flag
        /// </summary>
        public bool bDebugMessageLogEnabled;
        /// <summary>
        /// Was splashscreen shown at least once
        /// </summary>
        public bool bSplashscreenWasShown;
        /// <summary>
        /// Did the user agreed with EULA
        /// </summary>
        public bool bUserAgreeWithEula;


        /// <summary>
        /// Autosave location existance
        /// </summary>
        [XmlIgnore]
        public bool bAutosaveLocationNotExists;

        #endregion

        /// <summary>
        /// Singleton of customization
        /// </summary>
        private static OldConfiguration _LocalInstance = null;
        /// <summary>
        /// Cache for commonconfig.xml; Merge and SetRemoteConfig read and replace this field
        /// directly, so they never trigger a load.
        /// </summary>
        private static OldConfiguration _CommonInstance = null;
        /// <summary>
        /// Local settings from config.xml, loaded on first access. Later reads return the cached
        /// object until RefreshLocal replaces it.
        /// </summary>
        public static OldConfiguration LocalInstance
        {
            get
            {
                // Loaded on first use. If loading throws, an instance with the SoftInitilization
                // defaults is cached, so later reads return it instead of trying the disk again.
                if (_LocalInstance == null)
                {
                    try
                    {
                        // RefreshLocal assigns _LocalInstance through Serializer's ref parameter.
                        RefreshLocal();
                    }
                    catch (Exception ex)
                    {
                        ProcessException.DoProcess(ex);
                        _LocalInstance = new OldConfiguration();
                        _LocalInstance.SoftInitilization();
                    }
                }
                return _LocalInstance;
            }
        }
        /// <summary>
        /// Same load-once pattern as LocalInstance, for commonconfig.xml. On failure a
        /// defaults-only instance is cached.
        /// </summary>
        public static OldConfiguration CommonInstance
        {
            get
            {
                if (_CommonInstance == null)
                {
                    try
                    {
                        RefreshCommon();
                    }
                    catch (Exception ex)
                    {
                        ProcessException.DoProcess(ex);
                        _CommonInstance = new OldConfiguration();
                        _CommonInstance.SoftInitilization();
                    }
                }
                return _CommonInstance;
            }
        }

        /// <summary>
        /// Refrehes local instance from disk
        /// </summary>
        public static void RefreshLocal()
        {
            // Passing the static field by ref lets Serializer replace the cached instance in
            // place.
            Serializer(_sConfigFullpath, ref oConfigFileLock, ref _LocalInstance);
            // Set after loading because bIsCommon is never in the XML; without it, a later Save
            // would write to config.xml.
            _LocalInstance.bIsCommon = false;
        }
        public static void RefreshCommon()
        {
            Serializer(_sCommonConfigFullpath, ref oCommonConfigFileLock, ref _CommonInstance);
            // Marks the instance as common so Save writes commonconfig.xml under
            // oCommonConfigFileLock.
            _CommonInstance.bIsCommon = true;
        }
        /// <summary>
        /// Replaces Instance with the contents of sPath, or with defaults when the file is missing
        /// or unreadable as this type. For other exceptions it only logs, leaving Instance as it
        /// was (null on a first load).
        /// </summary>
        private static void Serializer(string sPath, ref Object oLock, ref OldConfiguration Instance)
        {
            if (File.Exists(sPath))
            {
                // The serializer is built before taking the lock; only the file access and the
                // work on Instance are guarded.
                XmlSerializer s = new XmlSerializer(typeof(OldConfiguration));
                XmlTextReader xmlReader = null;
                try
                {
                    // Guard access to instance
                    lock (oLock)
                    {
                        // Opened inside the lock so a concurrent Save to the same file cannot
                        // interleave with this read.
                        xmlReader = new XmlTextReader(sPath);
                        // With no resolver, external resources referenced by the XML are not
                        // fetched while reading.
                        xmlReader.XmlResolver = null;
                        Instance = s.Deserialize(xmlReader) as OldConfiguration;
                        // SoftInitilization fills what the file left out, and the locations list
                        // the file never holds.
                        if (Instance == null)
                        {
                            Instance = new OldConfiguration();
                        }
                        Instance.SoftInitilization();
                        // The reader is closed before the possible Save below, because Save
                        // rewrites this same file.
                        xmlReader.Close();

                        // Example: a file written before the installation path was known has an
                        // empty sInstallationPath. It gets _sDefaultInstallationPath, debug
                        // logging is switched off, and the file is rewritten at once.
                        if (string.IsNullOrEmpty(Instance.sInstallationPath))
                        {
                            Instance.bDebugMessageLogEnabled = false;
                            Instance.sInstallationPath = _sDefaultInstallationPath;
                            // Needed before Save because the deserialized flag is false; without
                            // it a common file would be saved over config.xml. Save takes the lock
                            // this thread already holds, which Monitor allows.
                            Instance.bIsCommon = (sPath == _sCommonConfigFullpath);
                            Instance.Save();
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                    // XmlSerializer reports malformed or mismatched XML as
                    // InvalidOperationException. The reader is closed first so the file can be
                    // deleted.
                    if (xmlReader != null) xmlReader.Close();
                    // The unreadable file is removed and defaults are used in memory; nothing is
                    // written until Save runs.
                    File.Delete(sPath);
                    Instance = new OldConfiguration();
                    Instance.SoftInitilization();
                }
                catch (Exception ex)
                {
                    // Logs through DoProcess, which also shows a message box; Instance is not
                    // reset here.
                    ProcessException.DoProcess(ex);
                }
            }
            else
            {
                // No file yet: defaults live in memory only, and the file first appears when Save
                // is called.
                Instance = new OldConfiguration();
                Instance.SoftInitilization();
            }
        }
        /// <summary>
        /// Soft initialization
        /// </summary>
        private void SoftInitilization()
        {
            #region Проверка существования и инициализация (если отсутствует)
            // Each missing wrapper gets a default, so a file from an older layout that lacks
            // elements still gives usable values. Existing wrappers, including those loaded from
            // XML, are kept.
            if (_bAllowUserRef == null) _bAllowUserRef = new LockableParameter<bool>(true);
            if (_bDeleteMailAfterFiling == null) _bDeleteMailAfterFiling = new LockableParameter<bool>(true);
            if (_bEnforceFilingOnMailSent == null) _bEnforceFilingOnMailSent = new LockableParameter<bool>(true);
            if (_bHideFilingConfirmation == null) _bHideFilingConfirmation = new LockableParameter<bool>(false);
            if (_bHideSearchScoring == null) _bHideSearchScoring = new LockableParameter<bool>(false);
            if (_bHideSplashscreen == null) _bHideSplashscreen = new LockableParameter<bool>(false);
            if (_bHideUNC == null) _bHideUNC = new LockableParameter<bool>(true);
            if (_bSearchSubfolders == null) _bSearchSubfolders = new LockableParameter<bool>(true);
            if (_bPromtForFiledLink == null) _bPromtForFiledLink = new LockableParameter<bool>(false);
            if (_bUserRefMandatory == null) _bUserRefMandatory = new LockableParameter<bool>(false);
            if (_ftFilename == null) _ftFilename = new LockableParameter<FilenameTemplate>();
            if (_sColumnsByOrder == null) _sColumnsByOrder = new LockableParameter<string>();
            if (_bCanChangeLicense == null) _bCanChangeLicense = new LockableParameter<bool>();
            if (_bAutosave == null) _bAutosave = new LockableParameter<bool>();
            if (_bAutosaveForFiled == null) _bAutosaveForFiled = new LockableParameter<bool>();
            if (_sAutosaveLocation == null) _sAutosaveLocation = new LockableParameter<string>();
            if (_bShowDropPanel == null) _bShowDropPanel = new LockableParameter<bool>();
            // Starts with an empty template list, not a missing one.
            if (_dtcDropTemplates == null) _dtcDropTemplates = new LockableParameter<DropTemplateList>(new DropTemplateList());
            if (_bFastDrop == null) _bFastDrop = new LockableParameter<bool>(false);
            // lcLocations is XmlIgnore, so it never comes from the file; this gives every loaded
            // instance an empty collection to add to.
            if (lcLocations == null) lcLocations = new LocationCollection();

            if (sSortingColumn == null)
            {
                // With no sort column saved, the list sorts by this column in descending order.
                sSortingColumn = "OutlookSortingOrder.ID";
                bSortingAscending = false;
            }
            #endregion

            #region Проверка соответствия Шаблона Имени Файла системе автозаполнения
            // Goes through the property, whose getter has just ensured the wrapper exists.
            if (ftFilename == null) ftFilename = new FilenameTemplate();
            // A template with fewer than six items is replaced entirely; six or more are kept
            // unchanged. Example: a saved template of four items loses them and gets the six
            // defaults below, of which five are active and DirLong is inactive.
            if (ftFilename.Count < 6)
            {
                ftFilename.Clear();
                ftFilename.Add(new FilenameTemplateItem()
                {
                    bActive = true,
                    tctType = TemplateConstantType.fntcUserRef
                });
                ftFilename.Add(new FilenameTemplateItem()
                {
                    bActive = true,
                    tctType = TemplateConstantType.fntcDateSent
                });
                ftFilename.Add(new FilenameTemplateItem()
                {
                    bActive = true,
                    tctType = TemplateConstantType.fntcSender
                });
                ftFilename.Add(new FilenameTemplateItem()
                {
                    bActive = true,
                    tctType = TemplateConstantType.fntcSubject
                });
                ftFilename.Add(new FilenameTemplateItem()
                {
                    bActive = true,
                    tctType = TemplateConstantType.fntcDirShort
                });
                ftFilename.Add(new FilenameTemplateItem()
                {
                    bActive = false,
                    tctType = TemplateConstantType.fntcDirLong
                });
            }
            #endregion
        }

        /// <summary>
        /// Check existance of configuration file
        /// </summary>
        public static bool Exists()
        {
            // Checks only the local config.xml, not commonconfig.xml.
            return File.Exists(_sConfigFullpath);
        }

        /// <summary>
        /// Save current state to disk
        /// </summary>
        public void Save()
        {
            try
            {
                // Fills any missing wrapper before writing, so the saved file holds every setting
                // and later loads need fewer defaults.
                SoftInitilization();

                // Создаем сериализатор
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(OldConfiguration));
                // The file and its lock both come from bIsCommon, so an instance whose flag was
                // never set always saves to config.xml.
                string sPath = bIsCommon ? _sCommonConfigFullpath : _sConfigFullpath;
                Object l = bIsCommon ? oCommonConfigFileLock : oConfigFileLock;


                // Make sure the directory exists
                DirectoryInfo di;
                try
                {
                    di = new FileInfo(sPath).Directory;
                    // Any failure to find or create the folder ends Save quietly, with nothing
                    // written and nothing logged.
                    if (!di.Exists) di.Create();
                }
                catch { return; }


                lock (l)
                {
                    // Opened under the file's lock so it cannot overlap a Serializer read of the
                    // same file. XmlTextWriter replaces any existing file.
                    XmlTextWriter xmlWriter = new XmlTextWriter(sPath, Encoding.UTF8);
                    xmlWriter.Formatting = Formatting.Indented;
                    // Serialize all info
                    xmlSerializer.Serialize(xmlWriter, this);
                    xmlWriter.Flush();
                    xmlWriter.Close();
                }
            }
            catch (Exception ex)
            {
                // Serialization or write errors are logged and shown through DoProcess instead of
                // being thrown.
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Sets new remote config file
        /// </summary>
        public static void SetRemoteConfig()
        {
            // Попытка получения конфигурации может быть только один раз
            if (bRemoteConfigWasSet == true) return;

            string RemoteConfigXML;
            // The remote XML arrives through the out parameter; false means nothing was fetched.
            bool bResult = ImpactClient.Instance.GetCommonConfigXML(out RemoteConfigXML);
            // This return, and the one for empty XML, leave bRemoteConfigWasSet false, so a later
            // call tries again.
            if (!bResult) return;

            // Если пришла пустая Remote конфигурация, то оставляем старую
            if (String.IsNullOrEmpty(RemoteConfigXML)) return;

            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(OldConfiguration));
                // The string is encoded as UTF-8 bytes so XmlTextReader can read it from a stream
                // like a file.
                byte[] bData = Encoding.UTF8.GetBytes(RemoteConfigXML);
                MemoryStream ms = new MemoryStream(bData);
                XmlTextReader xmlReader = new XmlTextReader(ms);
                xmlReader.XmlResolver = null;
                // Десериализация и сохранение на диск
                _CommonInstance = xmlSerializer.Deserialize(xmlReader) as OldConfiguration;
                // The received instance is not run through SoftInitilization here; Save does that
                // before writing, which also fills lcLocations.
                _CommonInstance.bIsCommon = true;
                // Persists the remote settings to commonconfig.xml so the next load gets them
                // without contacting the server.
                _CommonInstance.Save();
                ms.Close();
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
            // Set even when deserialization failed, so after any received XML no further attempt
            // is made. If Deserialize throws, _CommonInstance keeps its old value.
            bRemoteConfigWasSet = true;
        }

        /// <summary>
        /// Merge local config with common config
        /// </summary>
        public static void Merge()
        {
            // Needs _LocalInstance loaded beforehand, since this reads the field, not the
            // LocalInstance property.
            try
            {
                // Merge можно делать только один раз
                if (bMergeWasDone == true) return;

                // проверим что есть что мерджить
                if (_CommonInstance == null) return;

                // Флаги
                _LocalInstance._bAllowUserRef = _CommonInstance._bAllowUserRef;
                // Together with the line above, these copy sixteen wrappers from common to local,
                // so the common file decides those settings. _bFastDrop, _bShowDropPanel and
                // _dtcDropTemplates stay local.
                _LocalInstance._bAutosave = _CommonInstance._bAutosave;
                _LocalInstance._bAutosaveForFiled = _CommonInstance._bAutosaveForFiled;
                _LocalInstance._bCanChangeLicense = _CommonInstance._bCanChangeLicense;
                _LocalInstance._bDeleteMailAfterFiling = _CommonInstance._bDeleteMailAfterFiling;
                _LocalInstance._bEnforceFilingOnMailSent = _CommonInstance._bEnforceFilingOnMailSent;
                _LocalInstance._bHideFilingConfirmation = _CommonInstance._bHideFilingConfirmation;
                _LocalInstance._bHideSearchScoring = _CommonInstance._bHideSearchScoring;
                _LocalInstance._bHideSplashscreen = _CommonInstance._bHideSplashscreen;
                _LocalInstance._bHideUNC = _CommonInstance._bHideUNC;
                _LocalInstance._bPromtForFiledLink = _CommonInstance._bPromtForFiledLink;
                _LocalInstance._bSearchSubfolders = _CommonInstance._bSearchSubfolders;
                _LocalInstance._bUserRefMandatory = _CommonInstance._bUserRefMandatory;
                _LocalInstance._ftFilename = _CommonInstance._ftFilename;
                _LocalInstance._sAutosaveLocation = _CommonInstance._sAutosaveLocation;
                _LocalInstance._sColumnsByOrder = _CommonInstance._sColumnsByOrder;
                
                // Load license info
                if (Licensing.CurrentLicense == null)
                {
                    // Loads a license first when none is current, so the next line has one to
                    // read.
                    Licensing.UpdateLicense(TrialMaster.GetTrialOrigin());
                }
                // The EULA agreement flag comes from the license, replacing whatever the local
                // file held.
                _LocalInstance.bUserAgreeWithEula = Licensing.CurrentLicense.bWCLA;

                // Расположения
                for (int i = 0; i < _CommonInstance.lcLocations.Count; i++)
                {
                    LocationInfo li = _CommonInstance.lcLocations[i];
                    // Matching is by sPath: a common location is added only when the local list
                    // has none with the same path, so duplicates are skipped and local entries
                    // win.
                    if (!_LocalInstance.lcLocations.Contains(li.sPath))
                    {
                        _LocalInstance.lcLocations.Add(li);
                    }
                }

                // Save changes
                _LocalInstance.Save();
                // Set only after the save step, so an exception earlier in the try leaves it false
                // and a later call repeats the merge.
                bMergeWasDone = true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

    }

    /// <summary>
    /// Static helper with one check; despite its name it tests existence only, not access rights.
    /// </summary>
    public static class PermissionsChecker
    {
        #region Public static methods
        /// <summary>
        /// Check directory for existance
        /// </summary>
        /// <param name="path">Check path</param>
        /// <returns>True - exist, false - not exist</returns>
        public static bool CheckDirectory(string path)
        {
            // Не сущестует
            if (!Directory.Exists(path))
            {
                // Directory.Exists gives false for a missing, invalid, empty or null path, and
                // also when the caller lacks permission, so false does not always mean the folder
                // is absent.
                return false;
            }

            return true;
        }
        #endregion

    }
}
