/*
 * Holds the program's settings as an XML-serialized object and manages two cached instances of it:
 * a per-user local one and a common one, which can also be fetched through ImpactClient.Instance.
 * Each instance is read from and written to its own settings file plus a separate locations file.
 * A named cross-process event acts as the lock around that file access. Settings are wrapped in
 * LockableParameter objects whose bForced flag lets Merge copy common values over local ones, and
 * locations carry a Kind that the merge steps rewrite. Shared locations are fetched, merged into
 * the local list, and published back by ShareLocations; Backup archives the local files and
 * uploads them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Impact.ImpactWS;
using System.Reflection;
using System.Net;
namespace ixvoTra.Common
{
    /// <summary>
    /// Public fields, and public properties not marked XmlIgnore, make up the XML written by
    /// SaveTo. Each wrapped setting is stored as its LockableParameter field, while the plain bool
    /// or string property next to it is an XmlIgnore view over that field's Value.
    /// </summary>
    [Serializable]
    public class Configuration
    {
        /// <summary>
        /// Settings and locations files live under the roaming application-data folder, one pair
        /// for the local instance and one for the common instance; Save picks the pair by
        /// bIsCommon. Paths are built by plain concatenation with backslash separators.
        /// </summary>
        public readonly static string __sConfigFullpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +  @"\Impact\ixvoTra\ixvoTraSettings.xml";
        public readonly static string __sLocationsFullpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Impact\ixvoTra\ixvoTraLocations.xml";
        public readonly static string __sCommonConfigFullpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Impact\ixvoTra\ixvoTraCommonSettings.xml";
        public readonly static string __sCommonLocationsFullpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Impact\ixvoTra\ixvoTraCommonLocations.xml";
        /// <summary>
        /// Backup copies the local file pair here and then uploads every .xml and .csv file found
        /// in this folder.
        /// </summary>
        public readonly static string __sBackupFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Impact\ixvoTra\Backups\";
        /// <summary>
        /// Log files go under the local, non-roaming application-data folder rather than the
        /// roaming one used for settings.
        /// </summary>
        public readonly static string __sAddinLogPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Impact\ixvoTra\logs\ixvoTra_.log";
        public readonly static string __sDalvemexLogPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Impact\ixvoTra\logs\ixvoTraSearch_.log";
        public const string __sAddinLogTracerName = "AddinTracer";
        public const string __sDalvemexLogTracerName = "DalvemexTracer";
        public const string __sDalvemexProcessName = "ixvoTra Search";
        /// <summary>
        /// Outside code gets instances only through LocalInstance, CommonInstance or LoadFromFiles.
        /// </summary>
        private Configuration() { }
        /// <summary>
        /// DoLoadInstance uses this when a loaded file has no installation path, and MakeDefault
        /// copies it in; SetDefaultInstallationPath sets it from the executing assembly's folder.
        /// </summary>
        public static string __DefaultInstallationPath;
        /// <summary>
        /// These are once-only guards. The remote flags are set only after a successful parse, and
        /// __DidMerge only after a merge ran, so later calls skip that work. DoGetSharedLocations
        /// ignores its flag when forced.
        /// </summary>
        private static bool __HasSetRemoteConfig = false;
        private static bool __HasSetRemoteLocations = false;
        private static bool __HasSetSharedLocations = false;
        private static bool __DidMerge = false;
        /// <summary>
        /// These hold the last common and shared location lists parsed from the server.
        /// __RemoteSharedLocations stays null until a fetch succeeds, and
        /// DoMergeRemoteSharedLocations and ShareLocations treat null as nothing to merge or
        /// publish.
        /// </summary>
        private static LocationCollection __CommonLocations = null;
        private static LocationCollection __RemoteSharedLocations = null;
        /// <summary>
        /// Chooses which file pair and lock Save uses. XmlSerializer writes only public members, so
        /// this private flag is not kept in the file, and every loader sets it again after loading.
        /// </summary>
        private bool bIsCommon;
        /// <summary>
        /// These are the cached singletons. RefreshLocal and RefreshCommon fill them, and
        /// DoGetRemoteConfig replaces the common one.
        /// </summary>
        private static Configuration _LocalInstance = null;
        private static Configuration _CommonInstance = null;
        /// <summary>
        /// Opened lazily by ConfigLock and CommonConfigLock, then kept for the rest of the process.
        /// </summary>
        private static System.Threading.EventWaitHandle _ewhConfigLock;
        private static System.Threading.EventWaitHandle _ewhCommonConfigLock;
        /// <summary>
        /// Every process using these names shares the same event, which is what serializes file
        /// access across processes.
        /// </summary>
        private const string __sConfigLockName = "ixvoTraConfLockHandle";
        private const string __sCommonConfigLockName = "ixvoTraCommonConfLockHandle";
        /// <summary>
        /// Returns the named event used as the lock for the local files. It is created signaled and
        /// auto-reset, so one WaitOne passes and resets it until the holder calls Set. It therefore
        /// behaves like a non-reentrant mutex: a thread that waits again before Set blocks. When
        /// OpenExisting fails, the constructor creates the event, or opens it if another process
        /// created it in the meantime.
        /// </summary>
        private static System.Threading.EventWaitHandle ConfigLock()
        {
            if (_ewhConfigLock == null)
            {
                try
                {
                    // If another process already created the event, opening it here makes both
                    // processes share one lock.
                    _ewhConfigLock = System.Threading.EventWaitHandle.OpenExisting(__sConfigLockName);
                }
                catch (System.Threading.WaitHandleCannotBeOpenedException)
                {
                    _ewhConfigLock = new System.Threading.EventWaitHandle(true, System.Threading.EventResetMode.AutoReset, __sConfigLockName);
                }
            }
            return _ewhConfigLock;
        }
        /// <summary>
        /// Same pattern as ConfigLock, but for the common files and under a separate name, so local
        /// and common file access never block each other.
        /// </summary>
        private static System.Threading.EventWaitHandle CommonConfigLock()
        {
            if (_ewhCommonConfigLock == null)
            {
                try
                {
                    _ewhCommonConfigLock = System.Threading.EventWaitHandle.OpenExisting(__sCommonConfigLockName);
                }
                catch (System.Threading.WaitHandleCannotBeOpenedException)
                {
                    _ewhCommonConfigLock = new System.Threading.EventWaitHandle(true, System.Threading.EventResetMode.AutoReset, __sCommonConfigLockName);
                }
            }
            return _ewhCommonConfigLock;
        }
        /// <summary>
        /// Loads an instance from the given files instead of the standard paths, under the local
        /// lock. Any exception goes to ProcessException.DoProcess and the method returns false. The
        /// result is marked non-common, so a later Save() writes to the standard local paths, not
        /// to these files; SaveTo is the way to write back to them.
        /// </summary>
        public static bool LoadFromFiles(string ConfigFilePath, string LocationsFilePath, out Configuration OutInstance)
        {
            // Starting from null makes DoLoadInstance build a fresh instance instead of reusing
            // one.
            OutInstance = null;
            try
            {
                DoLoadInstance(ConfigFilePath, ConfigLock(), ref OutInstance);
                LocationCollection.Load(LocationsFilePath, out OutInstance.Locations);
                OutInstance.bIsCommon = false;
                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
                return false;
            }
        }
        /// <summary>
        /// Merges this instance's locations into Instance's list through
        /// LocationCollection.MergeTo, and does nothing when this instance has no location list.
        /// ForceKind is passed through unchanged; DoMergeCommonInstance passes true.
        /// </summary>
        public void MergeLocationsIntoOtherInstance(Configuration Instance, bool ForceKind = false)
        {
            if (Locations != null)
            {
                Locations.MergeTo(Instance.Locations, ForceKind);
            }
        }
        /// <summary>
        /// Each setting follows one pattern: a serialized LockableParameter field plus an XmlIgnore
        /// property. The getter creates the parameter with the setting's default when it is null,
        /// but the setter does not, so the field must already exist, created either by the getter
        /// or by __Init_NotSerInFile. The defaults here must match those in __Init_NotSerInFile.
        /// </summary>
        [XmlElement]
        public LockableParameter<bool> _bShowSplashscreen;
        [XmlIgnore]
        public bool bShowSplashscreen
        {
            get
            {
                if (_bShowSplashscreen == null)
                {
                    _bShowSplashscreen = new LockableParameter<bool>(true);
                }
                return _bShowSplashscreen.Value;
            }
            set
            {
                _bShowSplashscreen.Value = value;
            }
        }
        [XmlElement]
        public LockableParameter<bool> _bAddUserRef;
        [XmlIgnore]
        public bool bAddUserRef
        {
            get
            {
                if (_bAddUserRef == null)
                {
                    _bAddUserRef = new LockableParameter<bool>(true);
                }
                return _bAddUserRef.Value;
            }
            set
            {
                _bAddUserRef.Value = value;
            }
        }
        public LockableParameter<bool> _bAddUserRefRequired;
        [XmlIgnore]
        public bool bAddUserRefRequired
        {
            get
            {
                if (_bAddUserRefRequired == null)
                {
                    _bAddUserRefRequired = new LockableParameter<bool>(false);
                }
                return _bAddUserRefRequired.Value;
            }
            set
            {
                _bAddUserRefRequired.Value = value;
            }
        }
        public LockableParameter<bool> _bHideUNC;
        [XmlIgnore]
        public bool bHideUNC
        {
            get
            {
                if (_bHideUNC == null)
                {
                    _bHideUNC = new LockableParameter<bool>(true);
                }
                return _bHideUNC.Value;
            }
            set
            {
                _bHideUNC.Value = value;
            }
        }
        public LockableParameter<bool> _bShowFilingConfirmation;
        [XmlIgnore]
        public bool bShowFilingConfirmation
        {
            get
            {
                if (_bShowFilingConfirmation == null)
                {
                    _bShowFilingConfirmation = new LockableParameter<bool>(true);
                }
                return _bShowFilingConfirmation.Value;
            }
            set
            {
                _bShowFilingConfirmation.Value = value;
            }
        }
        public LockableParameter<bool> _bPromptToSendLinks;
        [XmlIgnore]
        public bool bPromptToSendLinks
        {
            get
            {
                if (_bPromptToSendLinks == null)
                {
                    _bPromptToSendLinks = new LockableParameter<bool>(false);
                }
                return _bPromptToSendLinks.Value;
            }
            set
            {
                _bPromptToSendLinks.Value = value;
            }
        }
        public LockableParameter<bool> _bDeleteMailAfterFiling;
        [XmlIgnore]
        public bool bDeleteMailAfterFiling
        {
            get
            {
                if (_bDeleteMailAfterFiling == null)
                {
                    _bDeleteMailAfterFiling = new LockableParameter<bool>(true);
                }
                return _bDeleteMailAfterFiling.Value;
            }
            set
            {
                _bDeleteMailAfterFiling.Value = value;
            }
        }
        public LockableParameter<bool> _bPromptToSaveSentMessages;
        [XmlIgnore]
        public bool bPromptToSaveSentMessages
        {
            get
            {
                if (_bPromptToSaveSentMessages == null)
                {
                    _bPromptToSaveSentMessages = new LockableParameter<bool>(true);
                }
                return _bPromptToSaveSentMessages.Value;
            }
            set
            {
                _bPromptToSaveSentMessages.Value = value;
            }
        }
        /// <summary>
        /// The getter's parameter is created without a value. __Init_NotSerInFile then replaces a
        /// null or short template with the six default items.
        /// </summary>
        public LockableParameter<FilenameTemplate> _ftFilename;
        [XmlIgnore]
        public FilenameTemplate ftFilename
        {
            get
            {
                if (_ftFilename == null)
                {
                    _ftFilename = new LockableParameter<FilenameTemplate>();
                }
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
                if (_bSearchSubfolders == null)
                {
                    _bSearchSubfolders = new LockableParameter<bool>(true);
                }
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
                if (_bFastDrop == null)
                {
                    _bFastDrop = new LockableParameter<bool>(false);
                }
                return _bFastDrop.Value;
            }
            set
            {
                _bFastDrop.Value = value;
            }
        }
        public LockableParameter<bool> _bShowSearchScoring;
        [XmlIgnore]
        public bool bShowSearchScoring
        {
            get
            {
                if (_bShowSearchScoring == null)
                {
                    _bShowSearchScoring = new LockableParameter<bool>(true);
                }
                return _bShowSearchScoring.Value;
            }
            set
            {
                _bShowSearchScoring.Value = value;
            }
        }
        /// <summary>
        /// Plain fields like these are stored as they are and never touched by
        /// DoMergeCommonInstance. __Init_NotSerInFile sets the column to Date, descending, when it
        /// is null.
        /// </summary>
        public string sSortingColumn;
        public bool bSortingAscending;
        /// <summary>
        /// The default is seven comma-separated flags, of which only the last is false.
        /// </summary>
        public LockableParameter<string> _sColumnsByOrder;
        [XmlIgnore]
        public string sColumnsByOrder
        {
            get
            {
                if (_sColumnsByOrder == null)
                {
                    _sColumnsByOrder = new LockableParameter<string>("true,true,true,true,true,true,false");
                }
                return _sColumnsByOrder.Value;
            }
            set
            {
                _sColumnsByOrder.Value = value;
            }
        }

        public int iSearchSubjectColumnWidthByUser;

        public LockableParameter<bool> _bAutosave;
        [XmlIgnore]
        public bool bAutosave
        {
            get
            {
                if (_bAutosave == null)
                {
                    _bAutosave = new LockableParameter<bool>();
                }
                return _bAutosave.Value;
            }
            set
            {
                _bAutosave.Value = value;
            }
        }

        /// <summary>
        /// Set by DoMergeCommonInstance after its first run. While this is false, every merged
        /// setting is taken from the common instance; afterwards only settings forced there are
        /// taken, and the filename template always needs forcing.
        /// </summary>
        public bool bSettingsMerged;

        public LockableParameter<bool> _bAutosaveForFiled;
        [XmlIgnore]
        public bool bAutosaveForFiled
        {
            get
            {
                if (_bAutosaveForFiled == null)
                {
                    _bAutosaveForFiled = new LockableParameter<bool>();
                }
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
                if (_sAutosaveLocation == null)
                {
                    _sAutosaveLocation = new LockableParameter<string>(string.Empty);
                }
                return _sAutosaveLocation.Value;
            }
            set
            {
                _sAutosaveLocation.Value = value;
            }
        }

        /// <summary>
        /// This setting has no property. It is written to the file and taken from the common
        /// instance by DoMergeCommonInstance.
        /// </summary>
        public LockableParameter<bool> _bCanChangeLicense;

        /// <summary>
        /// When this is empty, DoLoadInstance fills it from __DefaultInstallationPath or the
        /// assembly folder and saves the file at once.
        /// </summary>
        public string sInstallationPath;

        public bool bDropFormMinimized;
        public int iDropFormLeft;
        public int iDropFormTop;
        public LockableParameter<bool> _bShowDropPanel;

        [XmlIgnore]
        public bool bShowDropPanel
        {
            get
            {
                if (_bShowDropPanel == null)
                {
                    _bShowDropPanel = new LockableParameter<bool>();
                }
                return _bShowDropPanel.Value;
            }
            set
            {
                _bShowDropPanel.Value = value;
            }
        }
        /// <summary>
        /// DoLoadInstance clears reference values in these templates that are null or contain ';',
        /// and DoMergeCommonInstance appends common templates that the local list lacks.
        /// </summary>
        public LockableParameter<DropTemplateList> _dtcDropTemplates;
        [XmlIgnore]
        public DropTemplateList dtcDropTemplates
        {
            get
            {
                if (_dtcDropTemplates == null)
                {
                    _dtcDropTemplates = new LockableParameter<DropTemplateList>();
                }
                return _dtcDropTemplates.Value;
            }
            set
            {
                _dtcDropTemplates.Value = value;
            }
        }

        public bool bLocationsPrepared;

        public bool bPreviewCollapsed;
        public LockableParameter<bool> _bPreventBackup;
        [XmlIgnore]
        public bool bPreventBackup
        {
            get
            {
                if(_bPreventBackup == null)
                {
                    _bPreventBackup = new LockableParameter<bool>(false);
                }
                return _bPreventBackup.bForced;
            }
            set
            {
                _bPreventBackup.bForced = value;
            }
        }
        public LockableParameter<bool> _bEnableFolderFiling;

        [XmlIgnore]
        public bool bEnableFolderFiling
        {
            get
            {
                if( _bEnableFolderFiling == null )
                {
                    _bEnableFolderFiling = new LockableParameter<bool>(false);
                }
                return _bEnableFolderFiling.Value;
            }
            set
            {
                _bEnableFolderFiling.Value = value;
            }
        }
        [XmlElement]
        public LockableParameter<bool> _bUseRules;
        [XmlIgnore]
        public bool bUseRules
        {
            get
            {
                if( _bUseRules == null )
                {
                    _bUseRules = new LockableParameter<bool>(true);
                }
                return _bUseRules.Value;
            }
            set
            {
                _bUseRules.Value = value;
            }
        }

        [XmlElement]
        public LockableParameter<bool> _bEnableFoldersReplication;
        [XmlIgnore]
        public bool bEnableFoldersReplication
        {
            get
            {
                if( _bEnableFoldersReplication == null )
                {
                    _bEnableFoldersReplication = new LockableParameter<bool>(true);
                }
                return _bEnableFoldersReplication.Value;
            }
            set
            {
                _bEnableFoldersReplication.Value = value;
            }
        }

        [XmlElement]
        public LockableParameter<bool> _bEnableLocationsSharing;
        [XmlIgnore]
        public bool bEnableLocationsSharing
        {
            get
            {
                if (_bEnableLocationsSharing == null)
                {
                    _bEnableLocationsSharing = new LockableParameter<bool>(true);
                }
                return _bEnableLocationsSharing.Value;
            }
            set
            {
                _bEnableLocationsSharing.Value = value;
            }
        }

        /// <summary>
        /// Kept out of the settings XML. It is loaded and saved through the separate locations file
        /// by LocationCollection.Load and Locations.Save.
        /// </summary>
        [XmlIgnore]
        public LocationCollection Locations;

        /// <summary>
        /// DoLoadInstance switches this off whenever it fills in a missing installation path.
        /// </summary>
        public bool bDebugMessageLogEnabled;

        /// <summary>
        /// Merge overwrites bUserAgreeWithEula from the current license once that license is past
        /// the uninitialized and EULA-pending states.
        /// </summary>
        public bool bSplashscreenWasShown;
        public bool bUserAgreeWithEula;

        /// <summary>
        /// A runtime-only flag that is not written to the file.
        /// </summary>
        [XmlIgnore]
        public bool bAutosaveLocationNotExists;

        /// <summary>
        /// Loaded lazily on first use. If loading throws, an instance with defaults is kept, and
        /// later reads return it without retrying the load.
        /// </summary>
        public static Configuration LocalInstance
        {
            get
            {
                if (_LocalInstance == null)
                {
                    try
                    {
                        RefreshLocal();
                    }
                    catch (Exception ex)
                    {
                        ProcessException.DoProcess(ex);
                        // The fallback keeps callers from getting null. It is not saved here and
                        // has bIsCommon false.
                        _LocalInstance = new Configuration();
                        _LocalInstance.__Init_NotSerInFile();
                    }
                }
                return _LocalInstance;
            }
        }
        public static Configuration CommonInstance
        {
            // Same lazy load and fallback as LocalInstance, but from the common file pair under
            // the common lock.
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
                        _CommonInstance = new Configuration();
                        _CommonInstance.__Init_NotSerInFile();
                    }
                }
                return _CommonInstance;
            }
        }
        /// <summary>
        /// Reloads the local instance from disk, then loads its locations and marks it local.
        /// DoLoadInstance reuses the cached object only when the settings file is missing. Called
        /// directly, any exception reaches the caller; LocalInstance catches it only on first
        /// access.
        /// </summary>
        public static void RefreshLocal()
        {
                DoLoadInstance(__sConfigFullpath, ConfigLock(), ref _LocalInstance);
                LocationCollection.Load(__sLocationsFullpath, out _LocalInstance.Locations);
                _LocalInstance.bIsCommon = false;
        }
        /// <summary>
        /// Same as RefreshLocal for the common file pair and lock. bIsCommon is set so that Save
        /// writes back to the common files.
        /// </summary>
        public static void RefreshCommon()
        {
                DoLoadInstance(__sCommonConfigFullpath, CommonConfigLock(), ref _CommonInstance);
                LocationCollection.Load(__sCommonLocationsFullpath, out _CommonInstance.Locations);
                _CommonInstance.bIsCommon = true;
        }
        /// <summary>
        /// Loads one configuration file under the named cross-process lock. A missing file creates
        /// (or reuses) an instance with defaults and saves it to that file; a file the serializer
        /// rejects with InvalidOperationException is deleted and replaced by defaults in memory.
        /// </summary>
        private static void DoLoadInstance(string configFile, System.Threading.EventWaitHandle handler, ref Configuration instance)
        {
            if (File.Exists(configFile))
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(Configuration));
                XmlTextReader xtr = null;
                try
                {
                    try
                    {
                        // The lock is held only around the read and is released in the finally
                        // below, before any SaveTo call. SaveTo waits on the same handle and would
                        // block for good if called while the handle is held.
                        handler.WaitOne();
                        xtr = new XmlTextReader(configFile);
                        // With a null resolver, the reader does not fetch external DTDs or
                        // entities referenced by the file.
                        xtr.XmlResolver = null;
                        // XmlSerializer wraps parse errors in InvalidOperationException, which this
                        // inner catch lets through to the outer handler that deletes the file.
                        instance = deserializer.Deserialize(xtr) as Configuration;
                        // An instance restored from XML lacks every member the file didn't
                        // contain, so __Init_NotSerInFile fills each null parameter and the
                        // location list with defaults.
                        if (instance == null)
                        {
                            instance = new Configuration();
                        }
                        instance.__Init_NotSerInFile();

                        // Drop template references are normalized: null becomes empty, and any
                        // value containing a semicolon is cleared; for example "A;B" becomes "".
                        for (int i = 0; i < instance.dtcDropTemplates.Count; i++)
                        {
                            var dt = instance.dtcDropTemplates[i];
                            if (dt.sUserReference == null)
                            {
                                dt.sUserReference = string.Empty;
                            }
                            if (dt.sUserReference.Contains(";") == true)
                            {
                                dt.sUserReference = string.Empty;
                            }
                        }
                        xtr.Close();
                    }
                    catch (Exception ex) when (!(ex is InvalidOperationException))
                    {
                        ProcessException.DoProcess(ex);
                    }
                    finally
                    {
                        handler.Set();
                    }
                    // Runs after the lock is released. A file with no installation path gets
                    // __DefaultInstallationPath when that is set, or otherwise the folder of the
                    // executing assembly taken from its CodeBase URI, and the file is rewritten at
                    // once.
                    if (string.IsNullOrEmpty(instance.sInstallationPath))
                    {
                        instance.bDebugMessageLogEnabled = false;
                        instance.sInstallationPath = (__DefaultInstallationPath != null)
                            ? __DefaultInstallationPath
                            : Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                        instance.SaveTo(configFile, null, handler);
                    }
                }
                catch (InvalidOperationException)
                {
                    // The reader is closed first so the file can be deleted; the defaults that
                    // replace it are not saved here.
                    if (xtr != null)
                    {
                        xtr.Close();
                    }
                    File.Delete(configFile);
                    instance = new Configuration();
                    instance.__Init_NotSerInFile();
                }
                catch(Exception ex)
                {
                    ProcessException.DoProcess(ex);
                }
            }
            else
            {
                // A cached instance is reused, so its in-memory state survives a deleted file;
                // only null is replaced.
                if (instance == null)
                {
                    instance = new Configuration();
                }
                instance.__Init_NotSerInFile();
                // Only the config file is written, to the path and under the lock it was looked for
                // with; the caller loads the locations file.
                new FileInfo(configFile).Directory.Create();
                instance.SaveTo(configFile, null, handler);
            }
        }

        /// <summary>
        /// Fills every setting that came back null from the XML, or was never set, with its
        /// default, and creates an empty location list; values already present are left alone. It
        /// runs after each load and before each Save, so code that reads .bForced or .Value
        /// directly, such as DoMergeCommonInstance, can rely on non-null parameters.
        /// </summary>
        private void __Init_NotSerInFile()
        {
            if (_bAddUserRef == null)
            {
                _bAddUserRef = new LockableParameter<bool>(true);
            }
            if (_bAddUserRefRequired == null)
            {
                _bAddUserRefRequired = new LockableParameter<bool>(false);
            }
            if (_bDeleteMailAfterFiling == null)
            {
                _bDeleteMailAfterFiling = new LockableParameter<bool>(true);
            }
            if (_bPromptToSaveSentMessages == null)
            {
                _bPromptToSaveSentMessages = new LockableParameter<bool>(true);
            }
            if (_bPromptToSendLinks == null)
            {
                _bPromptToSendLinks = new LockableParameter<bool>(false);
            }
            if (_bHideUNC == null)
            {
                _bHideUNC = new LockableParameter<bool>(true);
            }
            if (_bShowSplashscreen == null)
            {
                _bShowSplashscreen = new LockableParameter<bool>(true);
            }
            if (_bShowFilingConfirmation == null)
            {
                _bShowFilingConfirmation = new LockableParameter<bool>(true);
            }
            if (_bShowSearchScoring == null)
            {
                _bShowSearchScoring = new LockableParameter<bool>(true);
            }
            if (_bSearchSubfolders == null)
            {
                _bSearchSubfolders = new LockableParameter<bool>(true);
            }
            if (_bAutosave == null)
            {
                _bAutosave = new LockableParameter<bool>();
            }
            if (_bAutosaveForFiled == null)
            {
                _bAutosaveForFiled = new LockableParameter<bool>();
            }
            if (_sAutosaveLocation == null)
            {
                _sAutosaveLocation = new LockableParameter<string>(string.Empty);
            }
            if (_bCanChangeLicense == null)
            {
                _bCanChangeLicense = new LockableParameter<bool>();
            }
            if (_ftFilename == null)
            {
                _ftFilename = new LockableParameter<FilenameTemplate>();
            }
            if (_sColumnsByOrder == null)
            {
                _sColumnsByOrder = new LockableParameter<string>("true,true,true,true,true,true,false");
            }
            if (_bShowDropPanel == null)
            {
                _bShowDropPanel = new LockableParameter<bool>();
            }
            if (_bFastDrop == null)
            {
                _bFastDrop = new LockableParameter<bool>(false);
            }
            if (_dtcDropTemplates == null)
            {
                // This passes an empty list, whereas the dtcDropTemplates getter creates its
                // parameter without one. The Count loops in DoLoadInstance and the merge read this
                // list.
                _dtcDropTemplates = new LockableParameter<DropTemplateList>(new DropTemplateList());
            }
            if (Locations == null)
            {
                Locations = new LocationCollection();
            }
            // Sorting defaults to Date, descending, only when no column was stored;
            // bSortingAscending is reset together with it.
            if (sSortingColumn == null)
            {
                sSortingColumn = "Date";
                bSortingAscending = false;
            }
            if (_bUseRules == null)
            {
                _bUseRules = new LockableParameter<bool>(true);
            }
            if(_bPreventBackup == null)
            {
                _bPreventBackup = new LockableParameter<bool>(false);
            }
            if( _bEnableFolderFiling == null)
            {
                _bEnableFolderFiling = new LockableParameter<bool>(false);
            }
            if( _bEnableFoldersReplication == null)
            {
                _bEnableFoldersReplication = new LockableParameter<bool>(true);
            }
            if (_bEnableLocationsSharing == null)
            {
                _bEnableLocationsSharing = new LockableParameter<bool>(true);
            }
            // Going through the property works here only because _ftFilename was created above. A
            // null template is replaced with an empty one, which is then filled below.
            if(ftFilename == null)
            {
                ftFilename = new FilenameTemplate();
            }
            // Any template with fewer than six items, for example one with four, is cleared and
            // rebuilt as the six default items in this order, all active except the last.
            if (ftFilename.Count < 6) // Filename template has been emptied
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
        }
        /// <summary>
        /// Checks only the standard local files, not the common ones. It is true when the settings
        /// file exists and, if bAndLocations is set, the locations file exists too.
        /// </summary>
        public static bool Exists(bool bAndLocations)
        {
            if (File.Exists(__sConfigFullpath))
            {
                if (bAndLocations == false)
                {
                    return true;
                }
                else
                {
                    return File.Exists(__sLocationsFullpath);
                }
            }
            return false;
        }
        /// <summary>
        /// Writes this instance to its standard file pair, chosen by bIsCommon, under the matching
        /// lock. __Init_NotSerInFile runs first, so a freshly deserialized instance gets complete
        /// defaults before it is written. If the folder can't be created, the method returns
        /// without saving.
        /// </summary>
        public void Save()
        {
            try
            {
                    __Init_NotSerInFile();
                XmlSerializer commonConfSerializer = new XmlSerializer(typeof(Configuration));
                XmlSerializer commonLocSerializer = new XmlSerializer(typeof(LocationCollection));
                string f = bIsCommon ? __sCommonConfigFullpath : __sConfigFullpath;
                string l = bIsCommon ? __sCommonLocationsFullpath : __sLocationsFullpath;
                try
                {
                    DirectoryInfo di = new FileInfo(f).Directory;
                    if (di.Exists == false)
                    {
                        di.Create();
                    }
                }
                catch
                {
                    return;
                }
                SaveTo(
                    f
                    , l
                    , bIsCommon ? CommonConfigLock() : ConfigLock());
            }
            catch (IOException)
            {
                System.Threading.Thread.Sleep(300);
                Save();
            }
            catch(Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Writes the settings, the locations, or both under Handler; a null Handler writes without
        /// locking. At least one path must be given, and an empty path skips that file. Every
        /// failure, including the no-path case, is reported through ProcessException.DoProcess and
        /// becomes false, and Handler is released in finally in every case. Callers must not
        /// already hold Handler, because WaitOne on the auto-reset event would block.
        /// </summary>
        public bool SaveTo(string ConfigurationPath, string LocationsPath, System.Threading.EventWaitHandle Handler)
        {
            try
            {
                if (Handler != null)
                {
                    Handler.WaitOne();
                }
                if (string.IsNullOrEmpty(ConfigurationPath) && string.IsNullOrEmpty(LocationsPath))
                {
                    // Thrown inside the try, so it is caught below and reported, and the method
                    // returns false instead of throwing.
                    throw new InvalidOperationException("Tried to save configuration but no valid filename was provided.");
                }
                if (!string.IsNullOrEmpty(ConfigurationPath))
                {
                    XmlSerializer commonConfSerializer = new XmlSerializer(typeof(Configuration));
                    // The settings XML is written as indented UTF-8 through IndentedXmlWriter.
                    IndentedXmlWriter xtw = new IndentedXmlWriter(ConfigurationPath, Encoding.UTF8);
                    xtw.Formatting = Formatting.Indented;
                    commonConfSerializer.Serialize(xtw, this);
                    xtw.Flush();
                    xtw.Close();
                }

                if (!string.IsNullOrEmpty(LocationsPath))
                {
                    Locations.Save(LocationsPath);
                }
                return true;
            }
            catch(Exception ex)
            {
                ProcessException.DoProcess(ex);
                return false;
            }
            finally
            {
                if (Handler != null)
                {
                    Handler.Set();
                }
            }
        }
        /// <summary>
        /// Seeds the local configuration after an empty one is found. It backs up the current files
        /// as a before-install copy, makes the user's Documents\Incoming folder a default,
        /// searchable location tagged Default, resets the installation path and splash flag, and
        /// saves.
        /// </summary>
        public static void MakeDefault()
        {
            try
            {
                Tracer.LogInfo("Empty configuration detected; setting default values in config file");
                Backup(true);

                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Incoming");
                bool bExists = Exists(false);
                Tracer.LogInfo("Assigning default values");
                ClonableStringList lt = new ClonableStringList();
                lt.Add("Default");
                // When that location already exists, only its tags are replaced with the single
                // tag Default; its other fields stay as they are.
                if (LocalInstance.Locations.Contains(folder) == false)
                {
                    LocalInstance.Locations.Add(new LocationInfo()
                    {
                        bDefault = true,
                        bSearchEnabeled = true,
                        cslLocationTags = lt,
                        dtLastUsed = DateTime.Now,
                        sPath = folder
                    });
                }
                else
                {
                    foreach (LocationInfo li in LocalInstance.Locations)
                    {
                        if (li.sPath == folder)
                        {
                            li.cslLocationTags = lt;
                            break;
                        }
                    }
                }
                Tracer.LogInfo("Location filing path");
                // This is null when SetDefaultInstallationPath has not run, and DoLoadInstance
                // then fills the path from the assembly on the next load.
                LocalInstance.sInstallationPath = __DefaultInstallationPath;
                LocalInstance.bSplashscreenWasShown = false;
                // The splash screen is turned off only when no local settings file was present at
                // the time of the check above.
                if (bExists == false)
                {
                    LocalInstance.bShowSplashscreen = false;
                }
                LocalInstance.Save();
                Tracer.LogInfo("Saved");
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }
        /// <summary>
        /// Records the folder of the executing assembly as the default installation path, saves the
        /// current local instance, then reloads it from disk. DoLoadInstance applies the new
        /// default only to a file whose installation path is empty.
        /// </summary>
        public static void SetDefaultInstallationPath()
        {
            try
            {
                string sPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                __DefaultInstallationPath = sPath;
                LocalInstance.Save();
                RefreshLocal();
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Fetches the common configuration and common locations first, then the shared locations.
        /// Each step runs again on later calls until it succeeds once, except that ShareLocations
        /// forces a new shared-locations fetch.
        /// </summary>
        public static void FetchRemoteConfiguration()
        {
            DoGetRemoteConfig();
            DoGetSharedLocations(false);
        }

        /// <summary>
        /// Loads the server's shared location list into __RemoteSharedLocations and marks each
        /// entry SharedLocation. Without bForce it runs only until one parse succeeds; with bForce
        /// it always runs and drops the old list first, so a failed fetch leaves the list null.
        /// Nothing is fetched when sharing is disabled in the local settings.
        /// </summary>
        private static void DoGetSharedLocations(bool bForce)
        {
            if ((__HasSetSharedLocations == false) || (bForce == true))
            {
                if (LocalInstance.bEnableLocationsSharing == true)
                {
                    if (bForce == true)
                    {
                        __RemoteSharedLocations = null;
                    }
                    string sLocationsXML;
                    // b reports whether the call succeeded; a successful call with an empty answer
                    // is handled separately below.
                    bool b = Impact.ImpactClient.Instance.GetSharedLocations(out sLocationsXML);
                    if (b == true && string.IsNullOrEmpty(sLocationsXML) == false)
                    {
                        try
                        {
                            XmlSerializer serLocs = new XmlSerializer(typeof(LocationCollection));
                            __RemoteSharedLocations = serLocs.Deserialize(new StringReader(sLocationsXML)) as LocationCollection;
                            // Every fetched entry is re-marked SharedLocation, whatever kind it
                            // carried in the XML.
                            __RemoteSharedLocations.ForEach((li) => { li.Kind = LocationKind.SharedLocation; });
                            __HasSetSharedLocations = true;
                        }
                        catch (Exception ex)
                        {
                            ProcessException.DoProcess(ex);
                        }
                    }
                    else if (b == true && bForce == true)
                    {
                        // The server has no shared locations yet: the user's are published into
                        // an empty list.
                        __RemoteSharedLocations = new LocationCollection();
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the common settings and then, independently, the common locations. Each part has
        /// its own guard flag, so one can succeed while the other is retried on later calls.
        /// </summary>
        private static void DoGetRemoteConfig()
        {
            string c;
            bool b;
            if (__HasSetRemoteConfig == false)
            {
                b = Impact.ImpactClient.Instance.GetCommonConfigXML(out c);
                if (b == true && (string.IsNullOrEmpty(c) == false))
                {
                    try
                    {
                        XmlSerializer serConfig = new XmlSerializer(typeof(Configuration));
                        byte[] ConfigBytes = Encoding.UTF8.GetBytes(c);
                        // A leading '?' byte is dropped before parsing; for example, a 101-byte
                        // buffer that starts with '?' becomes the 100 bytes after it.
                        if (ConfigBytes[0] == '?')
                        {
                            ConfigBytes = new System.Collections.Generic.List<byte>(ConfigBytes).GetRange(1, ConfigBytes.Length - 1).ToArray();
                        }
                        MemoryStream strConfig = new MemoryStream(ConfigBytes);
                        // The fetched common configuration replaces any instance loaded from disk
                        // and is written to the common file so it is there offline; it keeps the
                        // common locations on disk until the fetch below replaces them.
                        // __HasSetRemoteConfig is set only after success, so a failed fetch or
                        // parse is retried on the next call.
                        _CommonInstance = serConfig.Deserialize(strConfig) as Configuration;
                        _CommonInstance.bIsCommon = true;
                        LocationCollection.Load(__sCommonLocationsFullpath, out _CommonInstance.Locations);
                        _CommonInstance.Save();
                        strConfig.Close();
                        __HasSetRemoteConfig = true;
                    }
                    catch (Exception ex)
                    {
                        ProcessException.DoProcess(ex);
                    }
                }
            }
            // Parsed entries are marked CommonLocation. They become the common instance's list and
            // are saved only when a common instance exists; otherwise they are kept in
            // __CommonLocations alone.
            if (__HasSetRemoteLocations == false)
            {
                string l;
                if (Impact.ImpactClient.Instance.GetCommonLocationsXML(out l) == true)
                {
                    if (string.IsNullOrEmpty(l) == false)
                    {
                        try
                        {
                            XmlSerializer commonLocSerializer = new XmlSerializer(typeof(LocationCollection));
                            byte[] LocationsBytes = Encoding.UTF8.GetBytes(l);
                            if (LocationsBytes[0] == '?')
                            {
                                LocationsBytes = new System.Collections.Generic.List<byte>(LocationsBytes).GetRange(1, LocationsBytes.Length - 1).ToArray();
                            }
                            MemoryStream strLocs = new MemoryStream(LocationsBytes);
                            __CommonLocations = commonLocSerializer.Deserialize(strLocs) as LocationCollection;
                            __CommonLocations.ForEach((li) => { li.Kind = LocationKind.CommonLocation; });
                            if ((__CommonLocations != null) && (_CommonInstance != null))
                            {
                                _CommonInstance.Locations = __CommonLocations;
                                _CommonInstance.Save();
                            }
                            strLocs.Close();
                            __HasSetRemoteLocations = true;
                        }
                        catch (Exception ex)
                        {
                            ProcessException.DoProcess(ex);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Combines the configurations once per process: shared locations first, then the common
        /// settings and locations, then the EULA flag from the license, and finally saves the local
        /// instance. __DidMerge is set only when at least one merge ran, so if neither list was
        /// available yet, a later call tries again. It reads _CommonInstance directly, so the
        /// common side is merged only if it was already loaded or fetched.
        /// </summary>
        public static void Merge()
        {
            try
            {
                if (__DidMerge == true)
                {
                    return;
                }
                if (_LocalInstance == null)
                {
                    RefreshLocal();
                }
                bool bDoneLocalRemoteMerge = false;
                bDoneLocalRemoteMerge = DoMergeRemoteSharedLocations(false);
                bool bDoneCommonMerge = false;
                bDoneCommonMerge = DoMergeCommonInstance();
                // A missing license is first updated from TrialMaster.GetTrialOrigin(), and the
                // EULA flag is copied only from a license past the two early states.
                if (Impact.Licensing.CurrentLicense == null)
                {
                    Impact.Licensing.UpdateLicense(TrialMaster.GetTrialOrigin());
                }
                if ((Impact.Licensing.CurrentLicense != null) 
                    && Impact.Licensing.CurrentLicense.lsStatus != LicenseStatus.lsUninitialized 
                    && Impact.Licensing.CurrentLicense.lsStatus != LicenseStatus.lsEulaPending)
                {
                    _LocalInstance.bUserAgreeWithEula = Impact.Licensing.CurrentLicense.bWCLA;
                }
                // Saved even when no merge ran, which also persists the EULA flag.
                _LocalInstance.Save();

                if (bDoneCommonMerge == true || bDoneLocalRemoteMerge == true)
                {
                    __DidMerge = true;
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Overlays the common settings on the local ones, then merges drop templates and
        /// locations. It returns false only when no common instance is loaded; otherwise it saves
        /// the local instance and returns true. Both instances must have non-null parameters, which
        /// __Init_NotSerInFile provides.
        /// </summary>
        private static bool DoMergeCommonInstance()
        {
            if (_CommonInstance == null)
            {
                return false;
            }
            // Each condition both assigns and tests: the local bForced is set to (common bForced
            // OR not yet merged), and when that is true the common parameter replaces the local
            // one. For example, on the first merge every setting is taken; on later merges, a
            // setting not forced in common keeps its local value and ends with bForced false.
            if (_LocalInstance._bAddUserRef.bForced = _CommonInstance._bAddUserRef.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bAddUserRef = _CommonInstance._bAddUserRef;
            }
            if (_LocalInstance._bAddUserRefRequired.bForced = _CommonInstance._bAddUserRefRequired.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bAddUserRefRequired = _CommonInstance._bAddUserRefRequired;
            }
            if (_LocalInstance._bDeleteMailAfterFiling.bForced = _CommonInstance._bDeleteMailAfterFiling.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bDeleteMailAfterFiling = _CommonInstance._bDeleteMailAfterFiling;
            }
            if (_LocalInstance._bPromptToSendLinks.bForced = _CommonInstance._bPromptToSendLinks.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bPromptToSendLinks = _CommonInstance._bPromptToSendLinks;
            }
            if (_LocalInstance._bPromptToSaveSentMessages.bForced = _CommonInstance._bPromptToSaveSentMessages.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bPromptToSaveSentMessages = _CommonInstance._bPromptToSaveSentMessages;
            }
            if (_LocalInstance._bHideUNC.bForced = _CommonInstance._bHideUNC.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bHideUNC = _CommonInstance._bHideUNC;
            }
            if (_LocalInstance._bShowFilingConfirmation.bForced = _CommonInstance._bShowFilingConfirmation.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bShowFilingConfirmation = _CommonInstance._bShowFilingConfirmation;
            }
            if (_LocalInstance._bShowSplashscreen.bForced = _CommonInstance._bShowSplashscreen.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bShowSplashscreen = _CommonInstance._bShowSplashscreen;
            }
            if (_LocalInstance._bShowSearchScoring.bForced = _CommonInstance._bShowSearchScoring.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bShowSearchScoring = _CommonInstance._bShowSearchScoring;
            }
            if (_LocalInstance._bSearchSubfolders.bForced = _CommonInstance._bSearchSubfolders.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bSearchSubfolders = _CommonInstance._bSearchSubfolders;
            }
            if (_LocalInstance._bAutosave.bForced = _CommonInstance._bAutosave.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bAutosave = _CommonInstance._bAutosave;
            }
            if (_LocalInstance._bAutosaveForFiled.bForced = _CommonInstance._bAutosaveForFiled.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bAutosaveForFiled = _CommonInstance._bAutosaveForFiled;
            }
            if (_LocalInstance._sAutosaveLocation.bForced = _CommonInstance._sAutosaveLocation.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._sAutosaveLocation = _CommonInstance._sAutosaveLocation;
            }
            if (_LocalInstance._bCanChangeLicense.bForced = _CommonInstance._bCanChangeLicense.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bCanChangeLicense = _CommonInstance._bCanChangeLicense;
            }
            // The filename template has no first-merge clause, so it is taken from common only
            // when forced there.
            if (_LocalInstance._ftFilename.bForced = _CommonInstance._ftFilename.bForced)
            {
                _LocalInstance._ftFilename = _CommonInstance._ftFilename;
            }
            if (_LocalInstance._sColumnsByOrder.bForced = _CommonInstance._sColumnsByOrder.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._sColumnsByOrder = _CommonInstance._sColumnsByOrder;
            }
            if (_LocalInstance._bShowDropPanel.bForced = _CommonInstance._bShowDropPanel.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bShowDropPanel = _CommonInstance._bShowDropPanel;
            }
            if (_LocalInstance._bFastDrop.bForced = _CommonInstance._bFastDrop.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bFastDrop = _CommonInstance._bFastDrop;
            }
            if (_LocalInstance._bEnableFolderFiling.bForced = _CommonInstance._bEnableFolderFiling.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bEnableFolderFiling = _CommonInstance._bEnableFolderFiling;
            }
            if (_LocalInstance._bPreventBackup.bForced = _CommonInstance._bPreventBackup.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bPreventBackup = _CommonInstance._bPreventBackup;
            }
            if (_LocalInstance._bUseRules.bForced = _CommonInstance._bUseRules.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bUseRules = _CommonInstance._bUseRules;
            }
            if (_LocalInstance._bEnableFoldersReplication.bForced = _CommonInstance._bEnableFoldersReplication.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bEnableFoldersReplication = _CommonInstance._bEnableFoldersReplication;
            }
            if (_LocalInstance._bEnableLocationsSharing.bForced = _CommonInstance._bEnableLocationsSharing.bForced || !_LocalInstance.bSettingsMerged)
            {
                _LocalInstance._bEnableLocationsSharing = _CommonInstance._bEnableLocationsSharing;
            }
            // Common drop templates that the local list does not already contain, as judged by
            // Contains, are appended; local templates are never removed.
            if (_CommonInstance._dtcDropTemplates != null)
            {
                for (int i = 0; i < _CommonInstance.dtcDropTemplates.Count; i++)
                {
                    DropTemplate dtcCommon = _CommonInstance.dtcDropTemplates[i];
                    if (_LocalInstance.dtcDropTemplates.Contains(dtcCommon) == false)
                    {
                        _LocalInstance.dtcDropTemplates.Add(dtcCommon);
                    }
                }
            }
            // From here on, later merges copy only forced settings.
            if (_LocalInstance.bSettingsMerged == false)
            {
                _LocalInstance.bSettingsMerged = true;
            }
            // Common entries are marked CommonLocation, and local entries still marked
            // CommonLocation are downgraded to UserLocation, before MergeTo brings in the common
            // list with ForceKind true.
            _CommonInstance.Locations.ForEach(
                (li) =>
                {
                    li.Kind = LocationKind.CommonLocation;
                });
            _LocalInstance.Locations.ForEach(
                (li) =>
                {
                    if (li.Kind == LocationKind.CommonLocation)
                    {
                        li.Kind = LocationKind.UserLocation;
                    }
                });
            _CommonInstance.MergeLocationsIntoOtherInstance(_LocalInstance, true);
            _LocalInstance.Save();
            return true;
        }

        /// <summary>
        /// Merges __RemoteSharedLocations into the local list and returns false when no shared list
        /// has been fetched. With bForce, local SharedLocation entries are removed first; without
        /// it, they are downgraded to UserLocation. Saving is left to the caller.
        /// </summary>
        private static bool DoMergeRemoteSharedLocations(bool bForce)
        {
            if (__RemoteSharedLocations == null)
            {
                return false;
            }
            __RemoteSharedLocations.ForEach((li) => { li.Kind = LocationKind.SharedLocation; });
            if (bForce == true)
            {
                // Remove kind == LocationKind.SharedLocation
                _LocalInstance.Locations.RemoveAll((x) => { return x.Kind == LocationKind.SharedLocation; });
            }
            else
            {
                _LocalInstance.Locations.ForEach(
                (li) =>
                {
                    if (li.Kind == LocationKind.SharedLocation)
                    {
                        li.Kind = LocationKind.UserLocation;
                    }
                });
            }
            // ForceKind true is passed to MergeTo here, as in the common merge.
            __RemoteSharedLocations.MergeTo(_LocalInstance.Locations, true);
            return true;
        }

        /// <summary>
        /// Copies the user files into the backup folder with a date suffix, for example
        /// ixvoTraSettings_Backup_20240131_BI.xml, then uploads every .xml and .csv in that folder
        /// as one archive. Same-day copies overwrite each other. Nothing is done when backup is
        /// prevented.
        /// </summary>
        public static void Backup(bool bBeforeInstall)
        {
            try
            {
                if (LocalInstance.bPreventBackup)
                {
                    return;
                }
                if (!Directory.Exists(__sBackupFolder))
                {
                    Directory.CreateDirectory(__sBackupFolder);
                }
                // Backup names combine the source file name, the date and an optional _BI marker.
                // The settings copy keeps .xml, while the locations copy is given .csv.
                String sLocalBackupCfg = Path.GetFileNameWithoutExtension(__sConfigFullpath) + "_Backup_" + DateTime.Now.ToString("yyyyMMdd") + (bBeforeInstall ? "_BI" : string.Empty) + ".xml";
                String sLocalBackupLoc = Path.GetFileNameWithoutExtension(__sLocationsFullpath) + "_Backup_" + DateTime.Now.ToString("yyyyMMdd") + (bBeforeInstall ? "_BI" : string.Empty) + ".csv";
                if (File.Exists(__sConfigFullpath))
                {
                    File.Copy(__sConfigFullpath, Path.Combine(__sBackupFolder, sLocalBackupCfg), true);
                }
                if (File.Exists(__sLocationsFullpath))
                {
                    File.Copy(__sLocationsFullpath, Path.Combine(__sBackupFolder, sLocalBackupLoc), true);
                }
                ClonableStringList lsaFiles = new ClonableStringList();
                DirectoryInfo di = new DirectoryInfo(__sBackupFolder);
                // Every .xml and .csv file in the folder goes into the archive, including backups
                // from earlier days.
                foreach (FileInfo fi in di.GetFiles())
                {
                    if (fi.Extension.ToLower().EndsWith(".xml")
                        || fi.Extension.ToLower().EndsWith(".csv"))
                    {
                        lsaFiles.Add(fi.FullName);
                    }
                }
                byte[] buf = Archivation.ArchiveFiles(lsaFiles);
                // The archive bytes are handed to WriteBackup, and its result is not checked here.
                Impact.ImpactClient.Instance.WriteBackup(buf);
            }
            catch(WebException wex)
            {
                Tracer.LogError("Cannot backup config:\r\n" + wex.GetType().ToString() + ":" + wex.Message + "\r\n" + wex.StackTrace);
                return;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Publishes this instance's SharedLocation entries to the server's shared list, then
        /// merges the result back locally. The steps are: snapshot own shared entries, force a
        /// fresh fetch, drop entries whose path is in UnsharedLocations, merge own entries in when
        /// DidLocalChanges is set, upload, and merge back. It returns the server's upload answer,
        /// or false when the fetch failed or a step threw. The merge back targets _LocalInstance,
        /// and nothing is saved here.
        /// </summary>
        public bool ShareLocations(bool DidLocalChanges, LocationCollection UnsharedLocations = null)
        {
            try
            {
                // 1) Get a copy of the last version of SharedLocations
                LocationCollection liMyLocations = new LocationCollection();
                // The snapshot is taken before DoGetSharedLocations(true) resets the remote list.
                liMyLocations.AddRange(Locations.FindAll((li) => { return li.Kind == LocationKind.SharedLocation; }));
                DoGetSharedLocations(true);
                if (__RemoteSharedLocations != null)
                {
                    if (UnsharedLocations != null)
                    {
                        // Entries are matched to UnsharedLocations by exact sPath equality; a
                        // remote entry with the same path as one being unshared is removed before
                        // the upload.
                        __RemoteSharedLocations.RemoveAll(
                            (x) => 
                            {
                                LocationInfo li = x;
                                return UnsharedLocations.Exists((y) => { return y.sPath == li.sPath; });
                            }
                            );
                    }
                    // Without local changes, the fetched list minus the unshared entries is
                    // uploaded as it is.
                    if (DidLocalChanges)
                    {
                        // 2a) Merge my local changes
                        liMyLocations.MergeTo(__RemoteSharedLocations, false);
                    }
                }
                else
                {
                    // A failed fetch uploads nothing over the server's list.
                    return false;
                }
                // 3) Save into remote SharedLocations
                XmlSerializer locSerializer = new XmlSerializer(typeof(LocationCollection));
                StringWriter sw = new StringWriter();
                locSerializer.Serialize(sw, __RemoteSharedLocations);
                string sLocations = sw.ToString();

                // The merge below runs whatever the upload returned.
                bool bRetVal = Impact.ImpactClient.Instance.SetSharedLocationsXML(sLocations);
                // 4) Merge new remote SharedLocations into my SharedLocations
                DoMergeRemoteSharedLocations(false);
                return bRetVal;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
                return false;
            }
        }
    }
}
