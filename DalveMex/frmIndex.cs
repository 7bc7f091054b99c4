/*
 * Runs the search window over mail files stored in the configured locations: it lists or searches
 * their indexes, shows hits in a grid with a preview pane, and drives background indexing through
 * EMailIndexMaster. Typing and filter tags call ScheduleSearch, whose one-shot timer runs
 * StartSearch; that runs Search or ListAll per location and then StartIndexing on a worker thread.
 * Hits arrive through index-master callbacks into _lsResults under a lock, and tmrRefreshTable's
 * tick lets BuildTable move them into the bound Letters table in batches. Index progress callbacks
 * only set status fields, which _tmrStatus pushes to the status strip. Two id lists, pending and
 * committed, record which indexes have synced; they keep IndexLocation from rescanning an index
 * until a handler removes its id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

using ixvoTra.Common;
using LORRIRIA;

using DalveMex.Classes;

namespace DalveMex
{
	/// <summary>
	/// The one live window is kept in the static _Instance, which is set in the constructor and
	/// cleared in Dispose. Every handler that touches controls either runs on the form's thread or
	/// marshals there with a blocking Invoke before reading or writing shared state.
	/// </summary>
	public class frmIndex : Form
	{
		#region Constructor
		/// <summary>
		/// Exposed through Instance; it stays null until the constructor runs and again after a
		/// disposing Dispose.
		/// </summary>
		static frmIndex _Instance;

		/// <summary>
		/// Shared index engine taken from EMailIndexMaster.Instance; the constructor registers this
		/// form's callbacks on it, and Dispose destroys it.
		/// </summary>
		EMailIndexMaster _IndexMaster;
		/// <summary>
		/// Ids of indexes whose last clean stage reported incoming or missed files and that now
		/// wait for a sync. IndexLocation skips them, and a Sync status removes every copy of the
		/// id.
		/// </summary>
		List<string> _lsPendingIndexIds;
		/// <summary>
		/// Ids whose sync has finished. IndexLocation will not scan them again; closing, clearing
		/// filters, rescanning, changing the selected location and SetLocationChanged remove ids
		/// here to allow another scan.
		/// </summary>
		List<string> _lsCommittedIndexIds;
		/// <summary>
		/// True while the combo's first entry (index 0, the all-locations entry) is selected.
		/// StartIndexing then scans every search-enabled location instead of only the selected one.
		/// </summary>
		bool _bAllLocations;
		LocationCollection _Locations;
		/// <summary>
		/// Decides whether BuildTable shows the scoring column; Search copies it from configuration
		/// and ListAll turns it off.
		/// </summary>
		bool _bShowScoring;
		/// <summary>
		/// Periodic status refresh. It is enabled by the Scan progress callback and started by
		/// IndexLocation, and it is stopped once every sync has finished.
		/// </summary>
		System.Timers.Timer _tmrStatus;
		System.Timers.Timer _tmrSearch;
		/// <summary>
		/// Sum of SearchResult counts received since the last ResetResults, shown by
		/// ShowResultCount.
		/// </summary>
		int _iResultCount;
		/// <summary>
		/// Queue of hits not yet moved into the grid. Search threads append and BuildTable takes
		/// from the front, both under a lock on this list.
		/// </summary>
		List<SearchResultItem> _lsResults;
		/// <summary>
		/// The date-range tag is held apart from _lsFilterTags, so BuildFilter and HasFilters check
		/// it separately and only one can exist at a time.
		/// </summary>
		ctlLabelTag _DateFilterTag;
		/// <summary>
		/// Text filter tags in creation order. Each tag's Tag holds an int kind: 412 sender, 413
		/// attachment, 417 body, 418 subject and 419 date text, as set by the filter buttons.
		/// </summary>
		List<ctlLabelTag> _lsFilterTags;
		/// <summary>
		/// Id given to the next new tag. RestoreLabels raises it above every restored id so new
		/// tags never reuse one.
		/// </summary>
		int _iTagIndex;
		LinkCallback _LinkCallback;
		/// <summary>
		/// Set by RestoreLabels so the next Shown event returns early and leaves the restored state
		/// alone.
		/// </summary>
		bool _bSkipShownRefresh;
		/// <summary>
		/// Copy of the combo's selected index, read by ccboLocations_DrawItem to decide which
		/// entries to shade.
		/// </summary>
		int _iSelectedLocation;
		/// <summary>
		/// Character offset reached in the preview box by the current print job, reset at
		/// BeginPrint.
		/// </summary>
		int _iPrintPosition;
		public bool bShowOnInspectorClosed;
		bool _bScanning;
		string _sStatusText;
		/// <summary>
		/// Pair {current, total} from the Sync callback. It is replaced as a whole array rather
		/// than edited, so UpdateStatus reads one consistent pair through a local copy.
		/// </summary>
		int[] _arProgress;
		bool _bSyncing;
		/// <summary>
		/// Guard that stops rtbSearch_TextChanged from running again while highlighting or its own
		/// reformatting is under way.
		/// </summary>
		bool _bHighlighting;
		/// <summary>
		/// Set by Search and ListAll so the next BuildTable empties the Letters table once before
		/// adding rows. Later batches of the same search append.
		/// </summary>
		bool _bClearTable;
		/// <summary>
		/// Set when a search completes or the grid is scrolled to its end. The next refresh tick
		/// then builds one batch and clears the flag.
		/// </summary>
		bool _bResultsPending;
		/// <summary>
		/// Makes the first batch after a new search scroll the grid to the top; later batches keep
		/// the scroll position.
		/// </summary>
		bool _bSelectFirst;
		/// <summary>
		/// Reentrance flag for BuildTable, exposed through IsBuildingTable and reset in its finally
		/// block.
		/// </summary>
		bool _bBuildingTable;
		/// <summary>
		/// Lower bound of the date filter. MinValue means no lower bound has been picked; it is set
		/// by btnDateFilter_Click or RestoreLabels.
		/// </summary>
		DateTime _dtFilterFrom = DateTime.MinValue;
		/// <summary>
		/// Upper bound of the date filter. MaxValue means an open end and MinValue means unset.
		/// </summary>
		DateTime _dtFilterTo = DateTime.MinValue;
		/// <summary>
		/// Starts true so selection events raised while the combo is filled are ignored until
		/// LoadLocations finishes.
		/// </summary>
		bool _bLoadingLocations = true;
		/// <summary>
		/// Keyword i is painted with color i % 14. For example, the fifteenth keyword (i = 14)
		/// wraps round to Yellow again.
		/// </summary>
		Color[] _arHighlightColors = new Color[] { Color.Yellow, Color.Lime, Color.Cyan, Color.Orange, Color.Red, Color.Gold, Color.DarkSeaGreen, Color.MediumTurquoise, Color.LightSteelBlue, Color.Plum, Color.NavajoWhite, Color.LightCoral, Color.RoyalBlue, Color.Fuchsia };
		/// <summary>
		/// Serialises indexing threads, so two StartIndexing runs never walk the locations at the
		/// same time.
		/// </summary>
		object _IndexLock = new object();

		/// <summary>
		/// Default constructor.
		/// </summary>
		public frmIndex()
		{
			// Any exception during setup goes to ProcessException and is not rethrown, so the form
			// can exist with only part of its wiring done.
			try
			{
				InitializeComponent();

				Application.EnableVisualStyles();

				Configuration.RefreshLocal();

				// Set before any callback is registered, so code reached through Instance during
				// setup already finds this form.
				_Instance = this;
				_tmrStatus = new System.Timers.Timer();
				_tmrSearch = new System.Timers.Timer();

				// The handler stops the timer while UpdateStatus waits on its blocking Invoke, so
				// slow UI updates do not pile up ticks, and restarts it afterwards.
				_tmrStatus.Elapsed += new ElapsedEventHandler((object sender, ElapsedEventArgs e) => {
					_tmrStatus.Stop();
					UpdateStatus();
					_tmrStatus.Start();
				});

				// One-shot debounce. The timer stops itself before searching, so a search runs
				// only when ScheduleSearch has not restarted the timer within the interval. It is
				// raised on this form's thread, since the search reads and resets the controls, and
				// fires once, so a busy form does not queue one search per interval.
				_tmrSearch.SynchronizingObject = this;
				_tmrSearch.AutoReset = false;
				_tmrSearch.Elapsed += new ElapsedEventHandler((object sender, ElapsedEventArgs e) =>
				{
					_tmrSearch.Stop();
					StartSearch();
				});

				#region MemoryOut

				// On a memory-out signal the application is asked to exit, the interprocess window
				// is closed, and this form closes too.
				ProcessException.MemOut += new ProcessException.MemoryOutCallback(() =>
				{
					Application.Exit();
					frmInterprocessDalveMex.Instance.Close();

					Close();
				});

				#endregion

				#region SupportEmailDelegate, ActivationRequestDelegate

				// The interprocess window is created on demand and given this window's handle; the
				// support, activation, about and attachment requests below all go through it.
				if (frmInterprocessDalveMex.Instance == null)
				{
					new frmInterprocessDalveMex().Show();
				}
				frmInterprocessDalveMex.Instance.SetDalvemexHwnd(Handle);

				// Support requests are forwarded to the interprocess window with the reply
				// window's handle. They report true even when forwarding throws.
				frmSerial.SupportEmailCallback += new MakeSupportEmail(SendSupportRequest);

				// Activation requests pass only the owner handle and the user message on; the
				// reason, email and name arguments are not used here.
				frmSerial.ActivationRequestCallback += new SendActivationRequest(
					(sReason, sEmail, sName, owner, sUserMessage) =>
					{
						try
						{
							frmInterprocessDalveMex.Instance.SendMakeActivationRequest(owner.Handle, sUserMessage);
						}
						catch (Exception e)
						{
							ProcessException.DoProcess(e);
						}

						return true;
					});

				#endregion

				#region Dependent initialization

				_lsPendingIndexIds = new List<string>();
				_lsCommittedIndexIds = new List<string>();
				_lsResults = new List<SearchResultItem>();

				_IndexMaster = EMailIndexMaster.Instance;
				_IndexMaster.SignResultCallback(new EMailResultCallback(OnSearchStatus));
				// Progress callback, which may run on an indexing thread. It only sets fields, and
				// _tmrStatus later copies them to the controls.
				_IndexMaster.SignProgressCallback(
					(int iCurrent, int iTotal, object oInfo, LORRIRIA.LorririaStages kind) =>
					{
						try
						{
							switch (kind)
							{
								// Scan stage: turns on the status timer and the working icon, and
								// shows the path being scanned with a one-based counter (iCurrent
								// 0 shows as 1).
								case LorririaStages.Scan:
									if (!_tmrStatus.Enabled)
									{
										_tmrStatus.Enabled = true;
									}
									_bScanning = true;
									string sIndexedPath = oInfo as string;
									_sStatusText = DalveMex.Resources.mid000317 + sIndexedPath + DalveMex.Resources.mid000555 + (iCurrent + 1) + ")";
									break;
								case LorririaStages.Sync:
									// Clamps the pair so that 0 <= current <= total. For example,
									// (-1, -3) becomes (0, 0), which counts as finished and
									// commits the index.
									if (iCurrent < 0) iCurrent = 0;
									if (iTotal < iCurrent) iTotal = iCurrent;
									int[] arInfo = { iCurrent, iTotal };
									// Sync is in progress while current < total. When they are
									// equal, oInfo carries the index id and that index is
									// committed.
									_bSyncing = iCurrent < iTotal;
									this._arProgress = arInfo;
									if (_bSyncing)
									{
										Tracer.LogInfo("The index is not complete " + iCurrent + " of " + iTotal);
										// Both counts are shown one-based; for example 4 of 9
										// appears as 5 and 10.
										_sStatusText = DalveMex.Resources.mid000558 + (iCurrent + 1) + DalveMex.Resources.mid000557 + (iTotal + 1) + DalveMex.Resources.mid000553;
									}
									else
									{
										string sIndexId = (string)oInfo;
										_IndexMaster.Commit(sIndexId);
										Tracer.LogInfo("The index is complete - committing index");
										_sStatusText = DalveMex.Resources.mid000554;
									}

									break;
								// Clean stage: only the status text changes here, built from
								// iTotal between two resource strings.
								case LorririaStages.Clean:
									_sStatusText = DalveMex.Resources.mid000348 + iTotal + DalveMex.Resources.mid000320;

									break;
							}
						}
						catch (Exception e)
						{
							ProcessException.DoProcess(e);
						}
					}
				);

				// Batches of hits go to OnSearchResults and the end of a search goes to
				// OnSearchComplete; both can run off the UI thread.
				_IndexMaster.SearchResultsCallback += new Action<SearchResult>(OnSearchResults);
				_IndexMaster.SearchCompleteCallback += new ThreadStart(OnSearchComplete);

				// Exceptions inside the index master are routed to the same ProcessException
				// handler as the rest of the form.
				EMailIndexMaster.ExProc = new ExceptionProcessor(e => ProcessException.DoProcess(e));

				_lsFilterTags = new List<ctlLabelTag>();
				// Height 0 leaves the height free while the width is capped at the panel's client
				// width, so the text wraps inside the panel; pnMetaContainer_Resize keeps this
				// current.
				rtbFrom.MaximumSize = new Size(pnMetaContainer.ClientSize.Width, 0);
				rtbMetaInfo1.MaximumSize = new Size(pnMetaContainer.ClientSize.Width, 0);
				// Applies the saved column order and visibility before the form is first shown.
				UpdateColumns();

				#endregion
			}
			catch (Exception e)
			{
				ProcessException.DoProcess(e);
			}
		}

		public static frmIndex Instance
		{
			get
			{
				return _Instance;
			}
		}

		/// <summary>
		/// Keeps the owner-drawn combo repainted and recomputes the wrapped heights of the two
		/// header boxes after a resize.
		/// </summary>
		void frmIndex_SizeChanged(object sender, EventArgs e)
		{
			ccboLocations.Refresh();
			rtbFrom_SizeChanged(sender, e);
			rtbMetaInfo1_SizeChanged(sender, e);
		}

		/// <summary>
		/// Copies the status fields to the status strip on the UI thread. An empty text removes the
		/// label's right border, and DoEvents lets the strip repaint at once.
		/// </summary>
		void UpdateStatus()
		{
			try
			{
				if (this.InvokeRequired)
				{
					this.Invoke((MethodInvoker)(() => UpdateStatus()));
					return;
				}
				tsslWorking.Visible = _bScanning;
				tspbIndexing.Visible = _bSyncing;
				int[] arProgress = this._arProgress;
				if (arProgress != null)
				{
					// Maximum is set before Value. The clamp in the Sync callback keeps Value
					// between 0 and Maximum.
					tspbIndexing.Maximum = arProgress[1];
					tspbIndexing.Value = arProgress[0];
				}
				tsslStatusText.Text = _sStatusText;
				tsslStatusText.BorderSides
					= _sStatusText == string.Empty ? ToolStripStatusLabelBorderSides.None : ToolStripStatusLabelBorderSides.Right;
				Application.DoEvents();
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// Public entry that may be called from any thread; it marshals onto the form's thread
		/// before starting a search, which also starts indexing.
		/// </summary>
		public void StartSearchAndIndex()
		{
			if (this.InvokeRequired)
			{
				this.Invoke((MethodInvoker) (() => StartSearchAndIndex()));
				return;
			}

			StartSearch();
		}

		/// <summary>
		/// Forwards a support request through the interprocess window. The index id, name and email
		/// are ignored, and the result is true even if forwarding fails.
		/// </summary>
		bool SendSupportRequest(string sIndexId, string sName, string sEmail, IWin32Window reply)
		{
			try
			{
				frmInterprocessDalveMex.Instance.SendMakeSupport(reply.Handle);
			}
			catch (Exception e)
			{
				ProcessException.DoProcess(e);
			}

			return true;
		}

		void ClearInstance()
		{
			_Instance = null;
		}

		/// <summary>
		/// Dispose clears the instance and the designer components only on a disposing call that
		/// has components. The base class is disposed in every case.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ((disposing) && (components != null))
			{
				// The index master is destroyed only on a disposing call that has components. A
				// finalizer-driven call leaves it alone. Its sync thread reports to this window
				// through Invoke, so this thread pumps while Destroy waits for that thread to end.
				Thread thDestroy = new Thread(_IndexMaster.Destroy);
				thDestroy.Start();
				while (!thDestroy.Join(50))
					Application.DoEvents();

				// Runs only after the index master has been destroyed, so Instance turns null only
				// once the sync thread has ended.
				ClearInstance();
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Disposing here destroys the index master through Dispose; any error is reported instead
		/// of thrown.
		/// </summary>
		void frmIndex_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				Dispose();
				return;
			}
			catch (Exception m) { 
				ixvoTra.Common.ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// When a process with the resource-named name is running and memory is not exhausted, the
		/// close is cancelled and every location's committed id is dropped so it syncs again.
		/// Minimising and leaving the taskbar happen whether or not the close is cancelled.
		/// </summary>
		void frmIndex_FormClosing(object sender, FormClosingEventArgs e)
		{
			bool bReplyToOutlook = Process.GetProcessesByName(DalveMex.Resources.mid000316).Length > 0 && !ProcessException.bMemoryOut;

			if (bReplyToOutlook)
			{
				try
				{
					// AttachIndex maps each location path to its index id. Failures while
					// detaching are swallowed so closing goes on.
					_Locations.ForEach(a =>
					{
						string sIndexId = _IndexMaster.AttachIndex(a.sPath);
						if (_lsCommittedIndexIds.Contains(sIndexId))
							_lsCommittedIndexIds.Remove(sIndexId);
					});
				}
				catch { }
			}

			// Minimize the form on closing and do not close it if minimize is
			// allowed
			e.Cancel = bReplyToOutlook;

            WindowState = FormWindowState.Minimized;
            ShowInTaskbar = false;
            return;
		}

		/// <summary>
		/// Puts the caret in the search box when the form loads.
		/// </summary>
		private void frmIndex_Load(object sender, EventArgs e)
		{
			try
			{
				rtbSearch.Focus();
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// Handles the results of the index master stages.
		/// </summary>
		/// <param name="sRet"></param>
		/// <param name="msStage"></param>
		internal void OnSearchStatus(object sRet, LorririaStages msStage)
		{
			// Marshals to the form's thread with a blocking Invoke, so the id lists and controls
			// change only on that thread.
			if (this.InvokeRequired)
			{
				this.Invoke((MethodInvoker)(() => OnSearchStatus(sRet, msStage)));
				return;
			}

			switch (msStage)
			{
				// Sync finished for one index: the id moves from pending to committed (every
				// pending copy is removed) and the index is committed.
				case LorririaStages.Sync:
					string sIndexId = (string)sRet;
					_lsCommittedIndexIds.Add(sIndexId);
					_lsPendingIndexIds.RemoveAll(delegate(string s) { return s == sIndexId; });
					_IndexMaster.Commit(sIndexId);
					_sStatusText = string.Empty;
					// If the synced index belongs to a location that qualifies, one search is
					// scheduled. A location qualifies when it is search enabled, when the all
					// entry is selected, when the combo index equals its list index, or when any
					// location path contains its path.
					foreach (LocationInfo li in _Locations)
					{
						bool bKeepSearchEnabled = false;
						foreach (LocationInfo li2 in _Locations)
						{
							if (li2.sPath.Contains(li.sPath))
							// this is a subpath - need to keep
							{
								bKeepSearchEnabled = true;
								break;
							}
						}

						if ((li.bSearchEnabeled || ccboLocations.SelectedIndex == 0 || ccboLocations.SelectedIndex == _Locations.IndexOf(li)) || bKeepSearchEnabled)
						{
							string sIndexedLocationId = _IndexMaster.GetLocationId(li.sPath);
							if (sIndexedLocationId == sIndexId)
							{
								ScheduleSearch(100);
								break;
							}
						}
					}

					// Once the master reports no sync left and nothing is pending, the progress
					// bar is hidden, the status timer stops and the results are refreshed.
					if (_IndexMaster.SafeSyncLeft() == 0 && _lsPendingIndexIds.Count == 0)
					{
						_bSyncing = false;
						UpdateStatus();
						_tmrStatus.Stop();
						ScheduleSearch(100);
					}

					break;
				// Clean stage: a scan that found incoming or missed files marks its index pending.
				// Missed files are removed from the index and, if there were any, a new search is
				// scheduled so they leave the grid.
				case LorririaStages.Clean:
					EMailScanStatistics stats = (EMailScanStatistics)sRet;
					
					AddPendingIndex(stats);
					_bScanning = false;
					_sStatusText = string.Empty;
					_IndexMaster.RemoveMissedFiles(stats.sIndexId, stats.cslMissedFiles);
					
					if (stats.cslMissedFiles.Count > 0)
					{
						ScheduleSearch(100);
					}
					break;

				// Errors carry a location string that is read but not acted on.
				case LorririaStages.Error:
					string sWhere = (string)sRet;
					break;
			}
		}

		/// <summary>
		/// Marks the index as pending if files were added or missed
		/// during the scan.
		/// </summary>
		/// <param name="stats"></param>
		void AddPendingIndex(EMailScanStatistics stats)
		{
			// Adds without checking for duplicates, so one id can be listed twice; the Sync
			// handler removes all copies with RemoveAll.
			if (stats.iFilesIncoming > 0 || stats.iFilesMissed > 0)
			// something was removed during Clean stage
			{
				_lsPendingIndexIds.Add(stats.sIndexId);
			}
		}

		/// <summary>
		/// Walks up the Parent chain and adds each ancestor's index id to the pending list, once
		/// per id.
		/// </summary>
		void AddParentsPending(LocationInfo li)
		{
			if (li.Parent != null)
			{
				string sIndexId = _IndexMaster.AttachIndex(li.Parent.sPath);
				if (!_lsPendingIndexIds.Contains(sIndexId))
					_lsPendingIndexIds.Add(sIndexId);
				AddParentsPending(li.Parent);
			}
		}
		/// <summary>
		/// Checks if the filters are enabled when filtering the 
		/// search results.
		/// </summary>
		/// <param name="bCheckText"></param>
		/// <returns></returns>
		bool HasFilters(bool bCheckText)
		{
			// && binds tighter than ||, so this reads: search text (only when bCheckText), or at
			// least one tag, or a date tag. BuildFilter passes false because the text is sent to
			// the index separately.
			return (bCheckText && rtbSearch.Text.Length > 0)
				|| _lsFilterTags != null && _lsFilterTags.Count > 0 || _DateFilterTag != null;
		}

		/// <summary>
		/// Returns null when there are no tags. Otherwise it groups tag texts by kind under one
		/// field key each, plus the packed date range, as the index master's filter dictionary.
		/// </summary>
		StrStrDic BuildFilter()
		{
			if (!HasFilters(false))
				return null;

			StrStrDic d = new StrStrDic();

			List<string> lsFrom = new List<string>();
			List<string> lsAttachments = new List<string>();
			List<string> lsBody = new List<string>();
			List<string> lsSubject = new List<string>();
			List<string> lsDate = new List<string>();

			// Tags whose Tag is null, or whose kind is not one of the five below, add nothing. For
			// example, two sender tags "x" and "y" become a single entry "x, y".
			for (int i = 0; i < _lsFilterTags.Count; i++)
			{
				ctlLabelTag ctl = _lsFilterTags[i];
				if (ctl.Tag != null)
				{
					int id = (int)ctl.Tag;
					switch (id)
					{
						case 412:
							lsFrom.Add(ctl.LabelFilter);
							break;

						case 413:
							lsAttachments.Add(ctl.LabelFilter);
							break;
						case 417:
							lsBody.Add(ctl.LabelFilter);
							break;
						case 418:
							lsSubject.Add(ctl.LabelFilter);
							break;
						case 419:
							lsDate.Add(ctl.LabelFilter);
							break;
					}
				}
			}

			if (lsFrom.Count > 0)
			{
				d.Add(DalveMex.Resources.mid000527, String.Join(", ", lsFrom.ToArray()));
			}

			if (lsAttachments.Count > 0)
			{
				d.Add(DalveMex.Resources.mid000535, String.Join(", ", lsAttachments.ToArray()));
			}

			if (lsBody.Count > 0)
			{
				d.Add(DalveMex.Resources.mid000548, String.Join(", ", lsBody.ToArray()));
			}

			if (lsSubject.Count > 0)
			{
				d.Add(DalveMex.Resources.mid000549, String.Join(", ", lsSubject.ToArray()));
			}

			if (lsDate.Count > 0)
			{
				d.Add(DalveMex.Resources.mid000547, String.Join(", ", lsDate.ToArray()));
			}

			if (_DateFilterTag != null)
			{
				// The range is stored as the two packed dates joined by a resource separator. An
				// open start is MinValue and an open end MaxValue.
				d.Add(DalveMex.Resources.mid000536, EMailData.PackDate(_dtFilterFrom) + DalveMex.Resources.mid000564 + EMailData.PackDate(_dtFilterTo));
			}

			return d;
		}

		/// <summary>
		/// Does nothing without locations or a selection. Combo index 0 searches every indexed,
		/// search-enabled location; any other index k searches _Locations[k - 1], because the all
		/// entry takes combo slot 0.
		/// </summary>
		void Search()
		{
			Tracer.LogInfo("Cbi search");
			if (_Locations == null || _Locations.Count == 0 || ccboLocations.SelectedIndex < 0)
			{
				Tracer.LogInfo("Aborted - no locations");
				return;
			}

			try
			{
				// Scoring is shown only when configuration asks for it; ListAll always hides it.
				_bShowScoring = Configuration.LocalInstance.bShowSearchScoring;
				ResetResults();

				// Flags for BuildTable: clear the table on the first batch and scroll to the top.
				_bClearTable = true;
				_bSelectFirst = true;
				if (ccboLocations.SelectedIndex == 0)
				{
					_Locations.ForEach(a =>
					{
						Tracer.LogInfo("Search with " + a.sPath);
						bool bInFilter = a.bSearchEnabeled;
						// Inside this branch the index is 0, so only bAllFiltersOn can select a
						// location here; the logging still reports both tests.
						bool bAllFiltersOn = ccboLocations.SelectedIndex == 0 && bInFilter;
						bool bCurrentFilterOn = ccboLocations.SelectedIndex != 0 && ccboLocations.SelectedItem == a;
						bool bLocationIsIndexed = LORRIRIA.EMailIndexMaster.IndexExists(a.sPath);
						Tracer.LogInfo("  Location in search filter: " + ((bAllFiltersOn || bCurrentFilterOn) ? "Yes" : "No"));
						Tracer.LogInfo("  Location is indexed: " + (bLocationIsIndexed ? "Yes" : "No"));
						if (bLocationIsIndexed)
						{
							if (bAllFiltersOn || bCurrentFilterOn)
							{
								SearchLocation(a, rtbSearch.Text, BuildFilter());
							}
						}
					});
				}
				else
				{
					SearchLocation(_Locations[ccboLocations.SelectedIndex - 1], rtbSearch.Text, BuildFilter());
				}
			}
			catch (Exception m)
			{
				ixvoTra.Common.ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// Attaches the location's index and starts a search whose hits come back through the
		/// result callbacks, not a return value. With subfolder search on, each child location's
		/// index is searched with ssdFilter.
		/// </summary>
		void SearchLocation(LocationInfo a, string sText, StrStrDic ssdFilter)
		{
			string sIndexId = _IndexMaster.AttachIndex(a.sPath);

			Tracer.LogInfo("Search in location");
			_IndexMaster.Search(sIndexId, sText, BuildFilter());

			if (Configuration.LocalInstance.bSearchSubfolders)
			{
				a.ChildLocations.ForEach(childLocationInfo =>
				{
					string sChildIndexId = _IndexMaster.GetLocationId(childLocationInfo.sPath);
					_IndexMaster.Search(sChildIndexId, sText, ssdFilter);
				});
			}
			Tracer.LogInfo("Search completed");
		}

		/// <summary>
		/// Same location rules as Search, but it lists every indexed item instead of matching text,
		/// and it always hides scoring.
		/// </summary>
		void ListAll()
		{
			Tracer.LogInfo("List all items");
			if (_Locations == null || _Locations.Count == 0 || ccboLocations.SelectedIndex < 0)
			{
				Tracer.LogInfo("Aborted - no locations");
				return;
			}

			try
			{
				_bShowScoring = false;
				ResetResults();

				_bClearTable = true;
				_bSelectFirst = true;
				if (ccboLocations.SelectedIndex == 0)
				{
					_Locations.GetSearchableCount();
					_Locations.ForEach(a =>
					{
						Tracer.LogInfo("List content from " + a.sPath);
						bool bInFilter = a.bSearchEnabeled;
						bool bAllFiltersOn = ccboLocations.SelectedIndex == 0 && bInFilter;
						bool bCurrentFilterOn = ccboLocations.SelectedIndex != 0 && ccboLocations.SelectedItem == a;
						bool bLocationIsIndexed = LORRIRIA.EMailIndexMaster.IndexExists(a.sPath);
						Tracer.LogInfo("  Location in search filter: " + ((bAllFiltersOn || bCurrentFilterOn) ? "Yes" : "No"));
						Tracer.LogInfo("  Location is indexed: " + (bLocationIsIndexed ? "Yes" : "No"));
						if (bLocationIsIndexed)
						{
							if (bAllFiltersOn || bCurrentFilterOn)
							{
								ListLocation(a);
							}
						}
					});
				}
				else
				{
					ListLocation(_Locations[ccboLocations.SelectedIndex - 1]);
				}
			}
			catch (Exception m)
			{
				ixvoTra.Common.ProcessException.DoProcess(m);
			}
		}
		/// <summary>
		/// Lists the location's own index and, with subfolder search on, each child's index; the
		/// items arrive through the same result callbacks.
		/// </summary>
		void ListLocation(LocationInfo a)
		{
			string sIndexId = _IndexMaster.AttachIndex(a.sPath);

			_IndexMaster.ListAllIndexedItems(sIndexId);

			if (Configuration.LocalInstance.bSearchSubfolders)
			{
				a.ChildLocations.ForEach(childLocationInfo =>
				{
					string sChildIndexId = _IndexMaster.GetLocationId(childLocationInfo.sPath);
					_IndexMaster.ListAllIndexedItems(sChildIndexId);
				});
			}
		}

		/// <summary>
		/// Called by the index master for every batch of hits. The batch is queued and counted; the
		/// grid picks it up later.
		/// </summary>
		void OnSearchResults(SearchResult e)
		{
			AddResults(e);
			_iResultCount += e.Count;
		}

		void OnSearchComplete()
		{
			ShowResultCount();
		}

		/// <summary>
		/// Shows the total on the UI thread and sets _bResultsPending so the next refresh tick
		/// builds the first batch.
		/// </summary>
		void ShowResultCount()
		{
			if (this.InvokeRequired)
			{
				this.Invoke((MethodInvoker)(() => ShowResultCount()));
				return;
			}

			tsslMessageCount.Visible = true;
			tsslMessageCount.Text = _iResultCount == 0 ? DalveMex.Resources.mid000330 : DalveMex.Resources.mid000538 +  _iResultCount + DalveMex.Resources.mid000543;
			_bResultsPending = true;
		}


		/// <summary>
		/// Appends under the same lock that BuildTable uses to sort and take items.
		/// </summary>
		void AddResults(SearchResult a)
		{
			lock (_lsResults)
			{
				_lsResults.AddRange(a.lsDocuments);
			}
		}


		/// <summary>
		/// Empties the pending queue under the lock, so hits from an earlier search are not shown
		/// after a new one starts.
		/// </summary>
		void ClearResults()
		{
			lock (_lsResults)
			{
				_lsResults.Clear();
			}
		}

		/// <summary>
		/// Periodically updates the table bound to the DataGridView.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void tmrRefreshTable_Tick(object sender, EventArgs e)
		{
			try
			{
				// The timer is stopped while a batch is built, so a slow build is not ticked
				// again, and restarted afterwards.
				tmrRefreshTable.Stop();

				if (_bResultsPending)
				{
					// Setting the maximum refresh rate for the display to 1 second
					// to prevent Windows 8 from freezing
					BuildTable(1000);
					_bResultsPending = false;
				}
				tmrRefreshTable.Start();
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// Moves up to iRows queued hits into the Letters table, then reapplies column widths,
		/// sorting and selection.
		/// </summary>
		void BuildTable(int iRows)
		{

			int iRowCount = 0;
			try
			{
				// A build already running on this thread, reentered through message pumping, must
				// finish first; the loop pumps messages until its finally block clears the flag.
				while (IsBuildingTable)
				{
					Application.DoEvents();
				}
				IsBuildingTable = true;

				Tracer.LogInfo("Building LETTERS table with " + iRows + " rows to display");

				List<SearchResultItem> lsDocs = new List<SearchResultItem>();
				// Order in which queued results are taken: date newest first, text columns
				// ascending, score ascending. Any other sort column keeps the existing order. A
				// date that fails to parse sorts as DateTime.MinValue. Sorted under the same lock
				// as the search threads' appends.
				lock (_lsResults) _lsResults.Sort(
				delegate(SearchResultItem first, SearchResultItem second)
				{
					switch (Configuration.LocalInstance.sSortingColumn)
					{
						case "dgColDate":
							{
								DateTime dtFirst, dtSecond;
								DateTime.TryParse(first.ssdDocumentFields["Date"], out dtFirst);
								DateTime.TryParse(second.ssdDocumentFields["Date"], out dtSecond);
								return dtSecond.CompareTo(dtFirst);
							}
						case "dgColSubject":
							{
								string s1 = first.ssdDocumentFields[DalveMex.Resources.mid000549];
								string s2 = second.ssdDocumentFields[DalveMex.Resources.mid000549];
								return s1.CompareTo(s2);
							}
						case "dgColFrom":
							{
								string s1 = first.ssdDocumentFields[DalveMex.Resources.mid000527];
								string s2 = second.ssdDocumentFields[DalveMex.Resources.mid000527];
								return s1.CompareTo(s2);
							}
						case "dgColAttachmentNames":
							{
								string s1 = first.ssdDocumentFields[DalveMex.Resources.mid000535];
								string s2 = second.ssdDocumentFields[DalveMex.Resources.mid000535];
								return s1.CompareTo(s2);
							}
						case "dgColScoring":
							return first.fWeight.CompareTo(second.fWeight);
					}

					return 0;
				}
				);

				lock (_lsResults)
				{
					// Takes from the front of the sorted queue. For example, with 2500 queued and
					// iRows 1000, 1000 rows are taken and 1500 stay; with 300 queued, all are
					// taken and the queue is emptied.
					bool bHasMore = _lsResults.Count > iRows;
					iRowCount = bHasMore ? iRows : _lsResults.Count;
					lsDocs = new List<SearchResultItem>(_lsResults.GetRange(0, iRowCount));
					if (bHasMore)
						_lsResults.RemoveRange(0, iRows);
					else
						_lsResults.Clear();
				}

				// Clearing happens before the empty-batch check, so a new search with no hits
				// still empties the grid.
				if (_bClearTable)
				{
					dsEmailIndex.Letters.Clear();
					_bClearTable = false;
				}

				// Returning here still runs the finally block, which resets the building flag and
				// logs the row count.
				if (iRowCount == 0)
					return;

				dsEmailIndex.Letters.BeginLoadData();

				foreach (SearchResultItem sri in lsDocs)
				{
					StrStrDic ssd = sri.ssdDocumentFields;

					string sAttachTable = string.Empty;
					if (ssd.ContainsKey(DalveMex.Resources.mid000535))
					{
						// Split with a char array breaks the text at every comma and at every
						// space character. Each piece is then cut at the first resource-separator
						// character, and the leading parts are joined for the row.
						string[] arPairs = ssd[DalveMex.Resources.mid000535].Split(", ".ToCharArray());
						for (int j = 0; j < arPairs.Length; j++)
						{
							bool bLast = j == arPairs.Length - 1;
							string[] arPair = arPairs[j].Split(DalveMex.Resources.mid000564.ToCharArray());
							sAttachTable += arPair[0] + (bLast ? string.Empty : DalveMex.Resources.mid000537);
						}
					}

					// The sender is cut at the separator and then before '<'. The weight becomes
					// an integer score, so 0.734 gives 73, and the full path combines the Init and
					// Save fields.
					dsEmailIndex.Letters.AddLettersRow(
						ssd[DalveMex.Resources.mid000549],
						Convert.ToDateTime(ssd["Date"]),
						ssd[DalveMex.Resources.mid000527].Split(DalveMex.Resources.mid000564.ToCharArray())[0].Split('<')[0],
						sAttachTable,
						ssd["Init"],
						Convert.ToInt32(ssd["IndexedDate"]),
						Path.Combine(ssd["Init"], ssd["Save"]),
						ssd["Subject"],
						(int)(sri.fWeight * 100),
						ssd["Cont"]
					);
				}
				dsEmailIndex.Letters.EndLoadData();

				// With no search text and no tags the view falls back to date, newest first.
				if (!HasFilters(true))
					dsEmailIndex.Letters.DefaultView.Sort = "Date DESC";

				dgColScoring.Visible = _bShowScoring;

				// Workaround to prevent Windows 8 freeze
				dgvLetters.ColumnWidthChanged -= new DataGridViewColumnEventHandler(dgvLetters_ColumnWidthChanged);

				// When the user has never set a width, a subject column wider than 60% of the grid
				// is cut to 40%. For example, in a 1000 px grid a 700 px subject becomes 400 px.
				dgvLetters.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
				if (Configuration.LocalInstance.iSearchSubjectColumnWidthByUser > 0)
				{
					dgColSubject.Width = Configuration.LocalInstance.iSearchSubjectColumnWidthByUser;
				}
				else if (dgColSubject.Width > (int)(0.6 * dgvLetters.Width))
				{
					dgColSubject.Width = (int)(0.4 * dgvLetters.Width);
				}

				// Reattached so that widths the user changes later are saved again.
				dgvLetters.ColumnWidthChanged += new DataGridViewColumnEventHandler(dgvLetters_ColumnWidthChanged);

				// Reapplies the saved sort column and direction after every batch.
				dgvLetters.Sort(dgvLetters.Columns[Configuration.LocalInstance.sSortingColumn],
				                 Configuration.LocalInstance.bSortingAscending
				                 	? ListSortDirection.Ascending
				                 	: ListSortDirection.Descending);

                // Only the first row stays selected after each batch, which also refreshes the
                // preview.
                foreach (DataGridViewRow dgvr in dgvLetters.Rows) {
                    dgvr.Selected = dgvr.Index == 0;
                }

				if (_bSelectFirst)
				{
	                dgvLetters.ScrollToTop();
					_bSelectFirst = false;
				}
				dgvLetters.Refresh();

			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
			finally
			{
				IsBuildingTable = false;
				Tracer.LogInfo("Finished table with " + iRowCount + " rows");
			}
		}

		void ResetResults()
		{
			ClearResults();
			_iResultCount = 0;
		}

		/// <summary>
		/// A null body shows as empty, and the whole text is set to the form's font before the box
		/// is shown again.
		/// </summary>
		void ShowMessageBody(string sBody)
		{
			try
			{
				rtbLabelMessageBody.Text = sBody ?? string.Empty;

				rtbLabelMessageBody.SelectAll();
				rtbLabelMessageBody.SelectionFont = Font;
				rtbLabelMessageBody.Select(0, 0);

				rtbLabelMessageBody.Show();
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// Resets the preview to an empty body and resource-text placeholders in the header boxes.
		/// </summary>
		void ClearPreview()
		{
			rtbLabelMessageBody.Clear();
			rtbLabelMessageBody.Rtf = string.Empty;
			rtbFrom.Text = DalveMex.Resources.mid000530;
			rtbMetaInfo1.Text = DalveMex.Resources.mid000553;
		}

		/// <summary>
		/// For each keyword, every match is painted with its own color in the search box, the body
		/// and the header boxes. A one-character keyword matches whole words only.
		/// </summary>
		void HighlightKeywords(List<string> lsKeywords)
		{
			try
			{
				_bHighlighting = true;

				int iOldIndex = rtbSearch.SelectionStart;

				// Clear search previous highlight

				rtbLabelMessageBody.SelectAll();
				rtbLabelMessageBody.SelectionBackColor = Color.Transparent;
				rtbLabelMessageBody.DeselectAll();

				for (int i = 0; i < lsKeywords.Count; i++)
				{
					int iColor = i % _arHighlightColors.Length;
					string sKeyword = lsKeywords[i];
					// A leading '+' is removed when something follows it. TrimStart removes every
					// leading '+', so "++ab" becomes "ab", while "+" alone is kept.
					if (sKeyword.StartsWith("+") && sKeyword.Length > 1)
					{
						sKeyword = sKeyword.TrimStart("+".ToCharArray());
					}

					int iKeywordLength = sKeyword.Length;

					int iStart = rtbSearch.Find(sKeyword, sKeyword.Length == 1 ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None);
					// The loop stops when a match reaches the end of the text, so Find is never
					// called with a start equal to the length. For example, with length 10 and a
					// two-character match at 8, 8 + 2 >= 10 ends it.
					while (iStart >= 0 && iKeywordLength + iStart <= rtbSearch.TextLength)
					{
						rtbSearch.Select(iStart, iKeywordLength);
						rtbSearch.SelectionBackColor = _arHighlightColors[iColor];

						if (iStart + iKeywordLength >= rtbSearch.TextLength)
						{
							iStart = -1;
						}
						else
						{
							iStart = rtbSearch.Find(sKeyword, iStart + iKeywordLength,
								sKeyword.Length == 1 ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None);
						}
					}

					iStart = rtbLabelMessageBody.Find(sKeyword, sKeyword.Length == 1 ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None);
					while (iStart >= 0 && iKeywordLength + iStart <= rtbLabelMessageBody.TextLength)
					{
						rtbLabelMessageBody.Select(iStart, iKeywordLength);
						rtbLabelMessageBody.SelectionBackColor = _arHighlightColors[iColor];

						if (iStart + iKeywordLength >= rtbLabelMessageBody.TextLength)
						{
							iStart = -1;
						}
						else
						{
							iStart = rtbLabelMessageBody.Find(sKeyword, iStart + iKeywordLength,
								sKeyword.Length == 1 ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None);
						}
					}

					rtbLabelMessageBody.DeselectAll();

					// Search starts at offset 6 so the fixed label prefix of this box is never
					// highlighted. The later boxes do the same with offsets 4 and 13. A text
					// shorter than its offset is searched from its end.
					iStart = rtbFrom.Find(sKeyword, Math.Min(6, rtbFrom.TextLength),
						sKeyword.Length == 1 ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None);
					while (iStart >= 6 && iKeywordLength + iStart <= rtbFrom.TextLength)
					{
						rtbFrom.Select(iStart, iKeywordLength);
						rtbFrom.SelectionBackColor = _arHighlightColors[iColor];

						if (iStart + iKeywordLength >= rtbFrom.TextLength)
						{
							iStart = -1;
						}
						else
						{
							iStart = rtbFrom.Find(sKeyword, iStart + iKeywordLength,
								sKeyword.Length == 1 ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None);
						}
					}

					rtbFrom.DeselectAll();

					iStart = rtbMetaInfo1.Find(sKeyword, Math.Min(4, rtbMetaInfo1.TextLength),
						sKeyword.Length == 1 ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None);
					while (iStart >= 4 && iKeywordLength + iStart <= rtbMetaInfo1.TextLength)
					{
						rtbMetaInfo1.Select(iStart, iKeywordLength);
						rtbMetaInfo1.SelectionBackColor = _arHighlightColors[iColor];

						if (iStart + iKeywordLength >= rtbMetaInfo1.TextLength)
						{
							iStart = -1;
						}
						else
						{
							iStart = rtbMetaInfo1.Find(sKeyword, iStart + iKeywordLength,
								sKeyword.Length == 1 ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None);
						}
					}
					rtbMetaInfo1.DeselectAll();

					// Unlike the other header boxes, this one is searched from offset 0.
					iStart = rtbMetaInfo2.Find(sKeyword,
						sKeyword.Length == 1 ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None);
					while (iStart >= 0 && iKeywordLength + iStart <= rtbMetaInfo2.TextLength)
					{
						rtbMetaInfo2.Select(iStart, iKeywordLength);
						rtbMetaInfo2.SelectionBackColor = _arHighlightColors[iColor];

						if (iStart + iKeywordLength >= rtbMetaInfo2.TextLength)
						{
							iStart = -1;
						}
						else
						{
							iStart = rtbMetaInfo2.Find(sKeyword, iStart + iKeywordLength,
								sKeyword.Length == 1 ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None);
						}
					}
					rtbMetaInfo2.DeselectAll();


					iStart = rtbMetaInfo3.Find(sKeyword, Math.Min(13, rtbMetaInfo3.TextLength),
						sKeyword.Length == 1 ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None);
					while (iStart >= 13 && iKeywordLength + iStart <= rtbMetaInfo3.TextLength)
					{
						rtbMetaInfo3.Select(iStart, iKeywordLength);
						rtbMetaInfo3.SelectionBackColor = _arHighlightColors[iColor];

						if (iStart + iKeywordLength >= rtbMetaInfo3.TextLength)
						{
							iStart = -1;
						}
						else
						{
							iStart = rtbMetaInfo3.Find(sKeyword, iStart + iKeywordLength,
								sKeyword.Length == 1 ? RichTextBoxFinds.WholeWord : RichTextBoxFinds.None);
						}
					}
					rtbMetaInfo3.DeselectAll();
				}

				// Puts the caret back where it was in the search box, with nothing selected.
				rtbSearch.Select(iOldIndex, 0);

				_bHighlighting = false;
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// Checks if a file can be opened for reading.
		/// </summary>
		/// <param name="sFile"></param>
		/// <returns></returns>
		bool IsFileReadable(string sFile)
		{
			try
			{
				FileStream fs = new FileStream(sFile, FileMode.OpenOrCreate, FileAccess.Read,FileShare.Read);
				bool bCanRead = fs.CanRead;
				fs.Close();
				return bCanRead;
			}
			catch (IOException)
			{
				return false;
			}
		}

		/// <summary>
		/// Fixes the width of the RichtextBoxes in
		/// the header of the preview panel to
		/// adjust when the window is resized.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void pnMetaContainer_Resize(object sender, EventArgs e)
		{
			rtbFrom.MaximumSize = new Size(pnMetaContainer.ClientSize.Width, 0);
			rtbMetaInfo1.MaximumSize = new Size(pnMetaContainer.ClientSize.Width, 0);
		}

		void frmIndex_Resize(object sender, EventArgs e)
		{
			pnMetaContainer_Resize(sender, e);
		}

		/// <summary>
		/// Opens the first selected file with its default program when its location is available
		/// and the file exists. Otherwise it warns, and any exception is swallowed.
		/// </summary>
		void dgvLetters_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				if (dgvLetters.SelectedRows.Count == 0)
					return;
				string sAttLocation = string.Concat(dgvLetters.SelectedRows[0].Cells[dgColLocation.Name].Value);
				if (!Configuration.LocalInstance.Locations.isNotAvailable(sAttLocation) && Directory.Exists(sAttLocation))
				{
					string sAttPath = string.Concat(dgvLetters.SelectedRows[0].Cells[dgColFullPath.Name].Value);
					if (File.Exists(sAttPath))
						Process.Start(sAttPath);
					else
					{
						MessageBox.Show(this, DalveMex.Resources.mid000551, DalveMex.Resources.mid000552, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				else
				{
					ShowLocationUnavailable(sAttLocation);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Called when a tag is closed. Id 414 drops the date tag; any other id removes the first
		/// text tag with that LabelId. New tags get a connector comment when others exist, so the
		/// tag in the first slot of the panel has its left comment cleared.
		/// </summary>
		void RemoveFilterTag(int iId)
		{
			if (iId == 414)
				_DateFilterTag = null;
			else
			{
				for (int i = 0; i < _lsFilterTags.Count; i++)
					if (iId == _lsFilterTags[i].LabelId)
					{
						_lsFilterTags.RemoveAt(i);
						break;
					}
			}
			_lsFilterTags.ForEach(tag =>
			{
				if (tag == ccbFilters.Controls[0])
					tag.SetLeftComment(null);
			});
			ScheduleSearch(100);
		}


		/// <summary>
		/// Adds an attachment-name tag. Kind 413 in Tag is what BuildFilter and GetKeywords switch
		/// on; the tag's first argument is its id and _iTagIndex then moves on.
		/// </summary>
		void btnAttachmentFilter_Click(object sender, EventArgs e)
		{
			try
			{
				string sAttachment = string.Empty;
				ixvoTra.Common.frmInputText dlg = new ixvoTra.Common.frmInputText(DalveMex.Resources.mid000516, DalveMex.Resources.mid000524, false);
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					sAttachment = dlg.TypedText;
					ctlLabelTag ctl = new ctlLabelTag(_iTagIndex, sAttachment, DalveMex.Resources.mid000553 + sAttachment,
						_lsFilterTags.Count > 0 ? DalveMex.Resources.mid000559 : string.Empty, null);
					ctl.ClosedCallback += new LabelClosedCallback(RemoveFilterTag);
					ctl.Parent = ccbFilters;
					ctl.Tag = 413;
					_lsFilterTags.Add(ctl);
					ccbFilters.Refresh();

					_iTagIndex++;

					ScheduleSearch(100);
				}
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}


		/// <summary>
		/// Adds a sender tag of kind 412. It follows the same steps as the attachment filter:
		/// dialog, tag, panel, id counter, then a 100 ms search.
		/// </summary>
		void btnFromFilter_Click(object sender, EventArgs e)
		{
			try
			{
				string sFrom = string.Empty;
				ixvoTra.Common.frmInputText dlg = new ixvoTra.Common.frmInputText(DalveMex.Resources.mid000525, DalveMex.Resources.mid000517, false);
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					sFrom = dlg.TypedText;
					ctlLabelTag ctl = new ctlLabelTag(_iTagIndex, sFrom, DalveMex.Resources.mid000530 + sFrom,
						_lsFilterTags.Count > 0 ? DalveMex.Resources.mid000559 : string.Empty, null);
					ctl.ClosedCallback += new LabelClosedCallback(RemoveFilterTag);
					ctl.Parent = ccbFilters;
					ctl.Tag = 412;
					_lsFilterTags.Add(ctl);
					ccbFilters.Refresh();

					_iTagIndex++;

					ScheduleSearch(100);
				}
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}
		/// <summary>
		/// Dialog to hand over date range to search with.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void btnDateFilter_Click(object sender, EventArgs e)
		{
			// Only one date range can be active, so the dialog does not open while a date tag
			// exists.
			try
			{
				if (_DateFilterTag != null)
					return;

				string sFrom = string.Empty;
				string sTo = string.Empty;
				frmDateRanger dlg = new frmDateRanger();
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					if (!dlg.cbFromInfinite.Checked)
					{
						sFrom = dlg.calFrom.SelectionStart.ToString("yyyy-MM-dd HH:mm:ss");
						_dtFilterFrom = dlg.calFrom.SelectionStart;
					}
					else
						_dtFilterFrom = DateTime.MinValue;
					if (!(dlg.cbToInfinite.Checked))
					{
						// The picked end day starts at midnight, so 23:59:59 is added to make the
						// whole day count; a day at 00:00:00 becomes 23:59:59 of that day.
						sTo = dlg.calTo.SelectionStart.AddHours(23).AddMinutes(59).AddSeconds(59).ToString("yyyy-MM-dd HH:mm:ss");
						_dtFilterTo = dlg.calTo.SelectionStart.AddHours(23).AddMinutes(59).AddSeconds(59);
					}
					else
						_dtFilterTo = DateTime.MaxValue;

					// The tag's filter text is the two bounds in ticks joined by the resource
					// separator, which RestoreLabels parses back. The display text leaves out
					// empty sides.
					_DateFilterTag = new ctlLabelTag(414, _dtFilterFrom.Ticks + DalveMex.Resources.mid000564 + _dtFilterTo.Ticks,
						DalveMex.Resources.mid000566 + (sFrom.Length > 0 ? sFrom : string.Empty) + (sFrom.Length > 0 && sTo.Length > 0 ? DalveMex.Resources.mid000565 : string.Empty) + (sTo.Length > 0 ? sTo : string.Empty),
						_lsFilterTags.Count > 0 ? DalveMex.Resources.mid000559 : string.Empty, null);
					_DateFilterTag.ClosedCallback += new LabelClosedCallback(RemoveFilterTag);
					_DateFilterTag.Parent = ccbFilters;
					_DateFilterTag.Tag = 414;
					ccbFilters.Refresh();

					_iTagIndex++;
				}
				else
				{
					// Cancelling leaves both bounds unset; the date tag is already null here.
					_dtFilterFrom = DateTime.MinValue;
					_dtFilterTo = DateTime.MinValue;
					return;
				}

				ScheduleSearch(100);
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// Starts a search or list query up - depends on 
		/// whether any filter has been applied so far.
		/// </summary>
		void StartSearch()
		{
			try
			{
				if (HasFilters(true))
				{
					Search();
				}
				else
				{
					ListAll();
				}

				StartIndexing();
			}
			catch (Exception e)
			{
				ProcessException.DoProcess(e);
			}
		}
		/// <summary>
		/// Launches a thread that fires rescans
		/// of the enabled locations.
		/// </summary>
		void StartIndexing()
		{
			Tracer.LogInfo("Start Indexing Thread");

			Thread t = new Thread(delegate()
			{
				lock (_IndexLock)
				{
					try
					{
						if (_bAllLocations)
						{
							foreach (LocationInfo a in _Locations)
							{
								if (a.bSearchEnabeled)
								{
									string sLocationId;
									IndexLocation(a, out sLocationId, false);
								}
							}
						}
						else
						{
							if (ccboLocations.SelectedIndex > 0)
							{
								LocationInfo a = _Locations[ccboLocations.SelectedIndex - 1];
								string sLocationId;
								IndexLocation(a, out sLocationId, false);
							}
						}
					}
					catch (Exception m)
					{
						ixvoTra.Common.ProcessException.DoProcess(m);
					}
				}
			})
			{
				Name = DalveMex.Resources.mid000350
			};
			t.Start();
		}
		/// <summary>
		/// Starts the synchronization of a location
		/// and its child locations if required.
		/// </summary>
		/// <param name="li"></param>
		/// <param name="sIndexId"></param>
		/// <param name="bIsChild"></param>
		/// <returns></returns>
		bool IndexLocation(LocationInfo li, out string sIndexId, bool bIsChild)
		{
			Tracer.LogInfo("Start sync on " + li.sPath);
			try
			{
				if (Configuration.LocalInstance.bSearchSubfolders) // enumerate child locations
				{
					li.ChildLocations.ForEach(a =>
						{
							string sChildIndexId;
							IndexLocation(a, out sChildIndexId, true);
						});
				}

				sIndexId = _IndexMaster.AttachIndex(li.sPath);

				if (_lsCommittedIndexIds.Contains(sIndexId))
				{
					return false;
				}
				else if (_lsPendingIndexIds.Contains(sIndexId))
				{
					return false;
				}

				// Restarts status updates so the coming scan and sync progress is shown.
				_tmrStatus.Start();

				_IndexMaster.SyncScan(sIndexId, bIsChild);

				return true;
			}
			catch (Exception e)
			{
				ixvoTra.Common.ProcessException.DoProcess(e);
				sIndexId = null;
				return false;
			}
		}

		#region filetabs etc
		/// <summary>
		/// Clears the old highlight from the search box, keeps the caret and schedules a search.
		/// The 800 ms delay, compared with 100 ms elsewhere, lets typing finish first.
		/// </summary>
		void rtbSearch_TextChanged(object sender, EventArgs e)
		{
			if (_bHighlighting)
			{
				// Don't do it again, if done from search within text
				return;
			}

			_bHighlighting = true;

			int iOldIndex = rtbSearch.SelectionStart;

			// Clear search previous highlight

			rtbSearch.SelectAll();
			rtbSearch.SelectionBackColor = SystemColors.Window;
			rtbSearch.DeselectAll();

			rtbSearch.SelectionStart = iOldIndex;
			rtbSearch.SelectionLength = 0;

			_bHighlighting = false;

			ScheduleSearch(800);
		}

		/// <summary>
		/// Restarting the timer resets its countdown. For example, three keystrokes 300 ms apart
		/// with an 800 ms interval cause a single search 800 ms after the last one.
		/// </summary>
		void ScheduleSearch(int iInterval)
		{
			_tmrSearch.Stop();
			_tmrSearch.Interval = iInterval;
			Tracer.LogInfo( "Enabling Search Query Start Timer");
			_tmrSearch.Start();
		}

		#region tools menu
		/// <summary>
		/// Does nothing while no row is selected, so the pane's collapse state changes only when
		/// there is a selection. Turning the preview on refills it; turning it off clears the body
		/// highlight, and the state is saved.
		/// </summary>
		void btnPreview_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (dgvLetters.SelectedRows.Count == 0)
					return;
				if (btnPreview.Checked)
				{
					if (dgvLetters.SelectedRows.Count > 0)
					{
						dgvLetters_SelectionChanged(sender, e);
					}
				}
				else
				{
					int iOldIndex = rtbLabelMessageBody.SelectionStart;

					rtbLabelMessageBody.SelectAll();
					rtbLabelMessageBody.SelectionBackColor = SystemColors.Window;
					rtbLabelMessageBody.SelectionLength = 0;

					rtbLabelMessageBody.SelectionStart = iOldIndex;
				}
				spMain.Panel2Collapsed = !btnPreview.Checked;
				Configuration.LocalInstance.bPreviewCollapsed = !btnPreview.Checked;
				Configuration.LocalInstance.Save();

				ccboLocations.Refresh();
				pnMetaContainer.Refresh();
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}
		#endregion

		/// <summary>
		/// Returns the locations the current view covers: every search-enabled one when the all
		/// entry is selected, otherwise the location equal to the selected combo item.
		/// </summary>
		List<LocationInfo> GetActiveLocations()
		{
			int i = 0;

			return _Locations.FindAll(
				(e) =>
				{
					i++;
					bool bListItem = e.bSearchEnabeled;
					bool bAlways = ccboLocations.SelectedIndex == 0 && bListItem;
					bool bCurrent = ccboLocations.SelectedIndex != 0 && ccboLocations.SelectedItem == e;
					return (bAlways || bCurrent);
				}
			);
		}
		
		/// <summary>
		/// With Multiple set the all entry (index 0) is selected again; otherwise the current index
		/// is kept.
		/// </summary>
		public void RefreshLocations(bool Multiple)
		{
			LoadLocations(Multiple ? 0 : ccboLocations.SelectedIndex);
		}
		/// <summary>
		/// Updates all available locations in 
		/// the principal ComboBox.
		/// </summary>
		/// <param name="iIndex"></param>
		void LoadLocations(int iIndex)
		{

			if (this.InvokeRequired)
			{
				this.Invoke((MethodInvoker)(() => LoadLocations(iIndex)));
				return;
			}

			try
			{
				Tracer.LogInfo("Refreshing locations");
				_bLoadingLocations = true;
				ccboLocations.Enabled = false;
				_Locations = Configuration.LocalInstance.Locations;
				Tracer.LogInfo("Count ");
				ccboLocations.Items.Clear();
				lock (LocationCollection.oLocationsLock)
				{
					// Entries without a path are removed from the shared collection under its lock
					// before the combo is filled.
					_Locations.RemoveAll(e => string.IsNullOrEmpty(e.sPath));
				}
				Tracer.LogInfo("Sorted ");
				if (_Locations.Count > 0)
				{
					// The all entry is added only when at least one location exists, which keeps
					// combo index k matched to _Locations[k - 1].
					ccboLocations.Items.Add(DalveMex.Resources.mid000513);
				}
				lock (LocationCollection.oLocationsLock)
				{
					_Locations.ForEach(delegate(LocationInfo locationInfo)
					{
						Tracer.LogInfo("Loc " + locationInfo);
						// The combo holds clones of the locations.
						ccboLocations.Items.Add(locationInfo.Clone());
					});
				}
				FillLocationMenus();

				SelectComboLocations(iIndex);
			}
			finally
			{
				_bLoadingLocations = false;
				ccboLocations.Enabled = true;
			}

			try
			{
				Tracer.LogInfo("Selection a");
				ccboLocations_SelectedIndexChanged(this, EventArgs.Empty);
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}


		/// <summary>
		/// Fills the copy and move menus with the 
		/// available locations.
		/// </summary>
		void FillLocationMenus()
		{
			Tracer.LogInfo("Show indexed locations");
			tsmiCopyTo.DropDownItems.Clear();
			tsmiMoveTo.DropDownItems.Clear();
			_Locations.ForEach(AddLocationMenuItems);
		}

		/// <summary>
		/// Adds one item for this location to both the Copy to and Move to menus; the item's text
		/// is the destination folder.
		/// </summary>
		void AddLocationMenuItems(LocationInfo locationInfo)
		{
			tsmiCopyTo.DropDownItems.Add(locationInfo.sPath)
				.Click += delegate(object si, EventArgs ei)
                {
                    if (dgvLetters.SelectedRows.Count == 0)
                        return;
                    string sDestination = (si as ToolStripItem).Text;
                    ClonableStringList cslMissing = new ClonableStringList();

                    // For each selected row the file is copied into the destination under the same
                    // name. A file already there prompts: Yes overwrites, No skips that file,
                    // Cancel stops the loop. Missing source files are listed at the end.
                    bool bOvAlw = false;
                    foreach (DataGridViewRow dgvr in dgvLetters.SelectedRows)
                    {
                        string sFilepath = dgvr.Cells[dgColFullPath.Name].Value as string;
                        string sNewAttPath = Path.Combine(sDestination, Path.GetFileName(sFilepath));
                        bool ovwr = bOvAlw;

                        if (File.Exists(sFilepath))
                        {
                            if (!bOvAlw && File.Exists(sNewAttPath))
                            {
                                DialogResult dr = MessageBox.Show(DalveMex.Resources.mid000518, DalveMex.Resources.mid000515, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
                                if (dr == DialogResult.Cancel)
                                    break;
                                ovwr = dr == DialogResult.Yes;
                                if (!ovwr)
                                    continue;
                            }

                            try
                            {
                                File.Copy(sFilepath, sNewAttPath, ovwr);
                            }
                            catch ( Exception ex )
                            {
                                ProcessException.DoProcess(ex);
                            }
                        }
                        else
                        {
                            cslMissing.Add(sFilepath);
                        }
                    }

                    if (cslMissing.Count > 0)
                        ShowMissingFiles(cslMissing, null);
                };

			tsmiMoveTo.DropDownItems.Add(locationInfo.sPath)
				.Click += delegate(object ss, EventArgs ea)
                {
                    if (dgvLetters.SelectedRows.Count == 0)
                        return;

                    ClonableStringList cslMissing = new ClonableStringList();

                    // Moving copies and then deletes the source in one try block, so the source is
                    // deleted only if the copy did not throw.
                    bool everyfile = false;

                    string sDestination = (ss as ToolStripItem).Text;
                    for (int g = 0; g < dgvLetters.SelectedRows.Count; g++ )
                    {
                        string sLocation = string.Concat(dgvLetters.SelectedRows[g].Cells[dgColLocation.Name].Value);
                        string sFilepath = string.Concat(dgvLetters.SelectedRows[g].Cells[dgColFullPath.Name].Value);

                        if (sDestination.Equals(sLocation))
                        {
                            //if the file is known to be already in *that* location, moving it gets silly
                            return;
                        }

                        if (File.Exists(sFilepath))
                        {
                            string sNewAttPath = Path.Combine(sDestination, Path.GetFileName(sFilepath));

                            bool ovwr = everyfile;
                            if (!everyfile && File.Exists(sNewAttPath))
                            {
                                DialogResult dr = MessageBox.Show(DalveMex.Resources.mid000518, DalveMex.Resources.mid000515, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
                                if (dr == DialogResult.Cancel)
                                    break;
                                ovwr = dr == DialogResult.Yes;
                                if (!ovwr)
                                    continue;
                            }

                            try
                            {
                                File.Copy(sFilepath, sNewAttPath, ovwr);
                                File.Delete(sFilepath);
                            }
                            catch (Exception ex)
                            {
                                ProcessException.DoProcess(ex);
                            }
                        }
                        else
                        {
                            cslMissing.Add(sFilepath);
                        }

                    }

                    if (cslMissing.Count > 0)
                        ShowMissingFiles(cslMissing, null);

                    // Reruns the location selection so the moved files are searched again.
                    ccboLocations_SelectedIndexChanged(this, EventArgs.Empty);
                };
		}

		/// <summary>
		/// A negative index is treated as 0. After the inspector closes, the all entry is chosen
		/// when more than one location is searchable; otherwise the first enabled location, shifted
		/// by one for the all entry. For example, list index 2 becomes combo index 3, and no
		/// enabled one gives 0.
		/// </summary>
		public void SelectComboLocations(int iIndex)
		{
			if (iIndex < 0)
				iIndex = 0;

			if (bShowOnInspectorClosed)
			{
				bShowOnInspectorClosed = false;
				bool bMultiple = _Locations.GetSearchableCount() > 1;
				if (bMultiple)
				{
					ccboLocations.SelectedIndex = ccboLocations.Items.Count > 0 ? 0 : -1;
					return;
				}

				int iFirstEnabled = -1;
				for (int i = 0; i < _Locations.Count; i++)
				{
					if (_Locations[i].bSearchEnabeled)
					{
						iFirstEnabled = i;
						break;
					}
				}
				ccboLocations.SelectedIndex = ccboLocations.Items.Count > 0 ? iFirstEnabled + 1 : -1;
				return;
			}

			// Otherwise the requested index is used when it exists, falling back to the first
			// entry.
			if (ccboLocations.Items.Count > iIndex)
			{
				Tracer.LogInfo("Selecting location by index");
				ccboLocations.SelectedIndex = iIndex;
				return;
			}

			if (ccboLocations.Items.Count > 0)
			{
				Tracer.LogInfo("Selecting first location");
				ccboLocations.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// A folder picked by the user becomes a new search-enabled location in configuration; the
		/// combo is then reloaded and the selection handler rerun.
		/// </summary>
		void btnAddLocation_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();

			if (fbd.ShowDialog() == DialogResult.OK)
			{
				if (Directory.Exists(fbd.SelectedPath))
				{
					LocationInfo li = new LocationInfo();
					li.bDefault = false;
					li.dtLastUsed = DateTime.MinValue;
					li.sPath = fbd.SelectedPath;
					li.cslLocationTags = new ClonableStringList();
					//New locations are always search enabled
					li.bSearchEnabeled = true;
					if (Configuration.LocalInstance.Locations == null)
					{
						Configuration.LocalInstance.Locations = new LocationCollection();
					}
					Configuration.LocalInstance.Locations.Add(li);
					LoadLocations(Configuration.LocalInstance.Locations.Count - 1);
					ccboLocations_SelectedIndexChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Paints two columns by hand: the attachments cell shows an icon with the count beside it,
		/// and the scoring cell shows five stars.
		/// </summary>
		void dgvLetters_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			try
			{
				if (e.RowIndex != -1)
				{
					if(dgColAttachments.Name.Equals( dgvLetters.Columns[e.ColumnIndex].Name ) )
					{
						LettersDS.LettersRow l = (LettersDS.LettersRow)(((DataRowView)dgvLetters.Rows[e.RowIndex].DataBoundItem).Row);
						e.PaintBackground(e.CellBounds, dgvLetters.SelectedRows.Count > 0 && dgvLetters.SelectedRows[0].Index == e.RowIndex);
						if(!l.IsAttachmentsNull() && l.Attachments > 0)
						{
							Image img = ImageResources.GetAttachmentBitmap();
							int left = e.CellBounds.Left + 3;
							int right = left + img.Width + 3;
							Rectangle r = new Rectangle(left, e.CellBounds.Top + (e.CellBounds.Height - img.Height) / 2, img.Width, img.Height);
							e.Graphics.DrawImage(img, r);
							Font font = dgvLetters.Font;
							string s = l.Attachments + "";
							SizeF sMeasure = e.Graphics.MeasureString(s, font, e.CellBounds.Width - right);
							Point pFont = new Point(right, e.CellBounds.Top + (e.CellBounds.Height - (int)sMeasure.Height) / 2);
							e.Graphics.DrawString(s, font, Brushes.Black, pFont);
						}
						e.Handled = true;
					}
					else if(dgColScoring.Name.Equals( dgvLetters.Columns[e.ColumnIndex].Name ) )
					{
						LettersDS.LettersRow l = (LettersDS.LettersRow)(((DataRowView)dgvLetters.Rows[e.RowIndex].DataBoundItem).Row);
						e.PaintBackground(e.CellBounds, dgvLetters.SelectedRows.Count > 0 && dgvLetters.SelectedRows[0].Index == e.RowIndex);
						// Stars equal the score divided by 20, rounded. For example, a score of 73
						// gives 3.65 + 0.5 = 4.15, which converts to 4 filled stars.
						int relevance = Convert.ToInt32(l.Scoring * 1.0F / 20 + 0.5F);
						Image imgS = ImageResources.GetStarBitmap();
						Image imgE = ImageResources.GetEmptyStarBitmap();
						int y = (e.CellBounds.Height - imgS.Height) / 2;
						int x = 2;//margin
						for (int j = 0; j < 5; j++)
						{
							Image img = j >= relevance ? imgE : imgS;
							int width = img.Width;
							// A star that would run past the right margin is cropped to the width
							// left, and nothing is drawn when no width remains.
							if (x + width > e.CellBounds.Width - 2)
							{
								width = e.CellBounds.Width - x - 2;
							}
							if (width > 0)
							{
								Rectangle r = new Rectangle(e.CellBounds.Left + x, e.CellBounds.Top + y, width, img.Height);
								Rectangle img_r = new Rectangle(0, 0, width, img.Height);
								e.Graphics.DrawImage(img, r, img_r, GraphicsUnit.Pixel);
								x += width;
							}
						}
						e.Handled = true;
					}
				}
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
			}
		}

		/// <summary>
		/// Fills the preview from the index data of the first selected row, then highlights the
		/// current keywords in it. With no selection, or with the preview off, the preview is
		/// cleared.
		/// </summary>
		void dgvLetters_SelectionChanged(object sender, EventArgs e)
		{
			Tracer.LogInfo("Selection changed");
			if (dgvLetters.SelectedRows.Count == 0)
			{
				ClearPreview();
				return;
			}

			StrStrDic ssdTraits = null;
			try
			{
				Tracer.LogInfo("Selection changed success");
				string sAttLocation = string.Concat(dgvLetters.SelectedRows[0].Cells[dgColIndexLocation.Name].Value);
				string sAttPath = string.Concat(dgvLetters.SelectedRows[0].Cells[dgColFullPath.Name].Value);

				if (dgvLetters.SelectedRows.Count == 0 || !btnPreview.Checked)
				{
					Tracer.LogInfo("Unable to display email - preview is off");
					ClearPreview();
					return;
				}
				string sIndexId = _IndexMaster.AttachIndex( sAttLocation );

				// The message data is fetched by full path within the index of its location. With
				// no data, the preview is left as it was.
				_IndexMaster.GetMessageData(sIndexId, sAttPath, out ssdTraits);
				if (ssdTraits == null)
				{
					return;
				}

				// A missing IndexedDate counts as 0, which hides the files box below.
				int iFileNo = ssdTraits.ContainsKey("IndexedDate") ? Convert.ToInt32(ssdTraits["IndexedDate"]) : 0;

				string sBody = ssdTraits.ContainsKey(DalveMex.Resources.mid000548) ? ssdTraits[DalveMex.Resources.mid000548] : string.Empty;

				// Keeps the text before '|' and before '<', trimmed. For example, "Sales Team
				// <x>|y" shows as "Sales Team".
				string sFrom = ssdTraits.ContainsKey(DalveMex.Resources.mid000527)
					? ssdTraits[DalveMex.Resources.mid000527].Split('|')[0].Split('<')[0].Trim()
					: string.Empty;
				string sSubj = ssdTraits.ContainsKey(DalveMex.Resources.mid000549) ? ssdTraits[DalveMex.Resources.mid000549] : string.Empty;

				// The attachment field is split on ", " into entries of the form name|path. Only
				// the names are listed, and an empty result counts as no attachments.
				string[] sAtts = ssdTraits.ContainsKey(DalveMex.Resources.mid000535)
					? ssdTraits[DalveMex.Resources.mid000535].Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries)
					: null;
				if (sAtts != null && sAtts.Length == 0)
					sAtts = null;

				// The att field lists files separated by '+', and it is shown only when the files
				// box is visible.
				string[] sFiles = ssdTraits.ContainsKey("att")
					? ssdTraits["att"].Split(new[] { "+" }, StringSplitOptions.RemoveEmptyEntries)
					: new string[0];

				rtbLabelMessageBody.Hide();
				ShowMessageBody( sBody );
				rtbFrom.Text = DalveMex.Resources.mid000530 + sFrom;

				if (sAtts != null)
				{
					ClonableStringList cslFiles = new ClonableStringList();
					ClonableStringList cslPaths = new ClonableStringList();

					foreach(string att in sAtts)
					{
						string[] tmpKVArr = att.Split('|');
						if(tmpKVArr.Length > 0)
							cslFiles.Add(tmpKVArr[0]);
						else
							cslFiles.Add(string.Empty);
						if (tmpKVArr.Length > 1)
							cslPaths.Add(tmpKVArr[1]);
						else
							cslPaths.Add(string.Empty);
					}
					rtbMetaInfo1.Text = DalveMex.Resources.mid000553;
					int count = 0;
					for (int i = 0; i < cslFiles.Count; i++)
					{
						rtbMetaInfo1.Text += cslFiles[i];
						if (count < cslFiles.Count - 1)
							rtbMetaInfo1.Text += DalveMex.Resources.mid000537;
						count++;
					}
				}
				else
					rtbMetaInfo1.Text = DalveMex.Resources.mid000534;

				rtbMetaInfo2.Text = DalveMex.Resources.mid000529 + sSubj;
				rtbMetaInfo3.Visible = iFileNo > 0;
				if(rtbMetaInfo3.Visible)
				{
					int count = 0;
					rtbMetaInfo3.Text = DalveMex.Resources.mid000528;
					for(int i = 0; i < sFiles.Length; i++)
					{
						rtbMetaInfo3.Text += sFiles[i];
						if (count < sFiles.Length - 1)
							rtbMetaInfo3.Text += DalveMex.Resources.mid000537;
						count++;
					}
					rtbMetaInfo3.BringToFront();
					rtbLabelMessageBody.BringToFront();
				}

				List<string> lsTerms = GetKeywords();
				HighlightKeywords(lsTerms);

				Tracer.LogInfo("Selection changed attached data displayed");
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
			}
		}

		/// <summary>
		/// Keywords are the space-separated words of the search text, followed by the texts of
		/// sender, attachment, body and subject tags. Each tag's background gets the color index of
		/// its place after the words; for example, with two words the first tag gets index 2, Cyan.
		/// </summary>
		List<string> GetKeywords()
		{
			List<string> lsKeywords = new List<string>();
			lsKeywords.AddRange(rtbSearch.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			int iPrevKeywords = lsKeywords.Count;
			for (int i = 0; i < _lsFilterTags.Count; i++)
			{
				ctlLabelTag ctl = _lsFilterTags[i];
				int iColor = (iPrevKeywords + i) % _arHighlightColors.Length;
				ctl.BackColor = _arHighlightColors[iColor];

				if (ctl.Tag != null)
				{
					int id = (int)ctl.Tag;
					switch (id)
					{
						case 412:
							lsKeywords.Add(ctl.LabelFilter);
							break;

						case 413:
							lsKeywords.Add(ctl.LabelFilter);
							break;
						case 417:
							lsKeywords.Add(ctl.LabelFilter);
							break;
						case 418:
							lsKeywords.Add(ctl.LabelFilter);
							break;
					}
				}
			}
			return lsKeywords;
		}

		/// <summary>
		/// Caches the index for drawing and ignores events while locations load. The all entry
		/// disables Rescan. A single location has its committed state reset with its children,
		/// Rescan stays off while its index is pending, and the locations are saved.
		/// </summary>
		void ccboLocations_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				_iSelectedLocation = ccboLocations.SelectedIndex;
				Tracer.LogInfo("Selection changed");

				Tracer.LogInfo("Refresh selectedindex " + ccboLocations.SelectedIndex);
				if (_bLoadingLocations)
					// Pending InitializeLocations
					return;
				if (ccboLocations.SelectedIndex < 0)
				{
					return;
				}
				else if (ccboLocations.SelectedIndex == 0)
				{
					Tracer.LogInfo("Default Index");
					_bAllLocations = true;
					ScheduleSearch(100);
					btnRescan.Enabled = false;
				}
				else
				{
					Tracer.LogInfo("Single location");
					_bAllLocations = false;

					int iIndexInList = ccboLocations.SelectedIndex - 1;
                    LocationInfo li = _Locations[iIndexInList];

                    ResetLocationState(li);

                    string sIndexId = _IndexMaster.AttachIndex(li.sPath);
                    btnRescan.Enabled = !(_lsPendingIndexIds.Contains(sIndexId));

					Tracer.LogInfo("  Saving list of locations");
					Configuration.LocalInstance.Locations = _Locations;
					Configuration.LocalInstance.Save();
					Tracer.LogInfo("  List of locations saved");
				}

				Tracer.LogInfo("Started Refresh Timer");
				// When the all entry is selected this is the second call, but each call only
				// restarts the same timer, so one search runs.
				ScheduleSearch(100);
				Tracer.LogInfo("Enabled Refresh Timer");
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}

		}
		/// <summary>
		/// Marks the location and its child locations
		/// as not yet committed.
		/// </summary>
		/// <param name="li"></param>
		void ResetLocationState(LocationInfo li)
		{
			string sIndexId = _IndexMaster.GetLocationId(li.sPath);

			if (_lsCommittedIndexIds.Contains(sIndexId))
				_lsCommittedIndexIds.Remove(sIndexId);

			if (Configuration.LocalInstance.bSearchSubfolders) // enumerate child locations
			{
				li.ChildLocations.ForEach(a =>
					{
						ResetLocationState(a);
					});
			}
		}

		/// <summary>
		/// Skipped once after RestoreLabels. Otherwise it reapplies the columns and the saved
		/// preview state, and setting Checked raises btnPreview_CheckedChanged.
		/// </summary>
		void frmIndex_Shown(object sender, EventArgs e)
		{
			if (_bSkipShownRefresh)
			{
				_bSkipShownRefresh = false;
				return;
			}

			UpdateColumns();
			spMain.Panel2Collapsed = Configuration.LocalInstance.bPreviewCollapsed;
			btnPreview.Checked = !spMain.Panel2Collapsed;
		}

		public void SetLinkCallback(LinkCallback Callback)
		{
			_LinkCallback = Callback;
		}

		#endregion

		#region PrintFunctions
		/// <summary>
		/// Prints only while the preview body is visible. The position resets at BeginPrint, and
		/// each page continues from where the last one ended.
		/// </summary>
		void tsmiPrint_Click(object sender, EventArgs e)
		{
			if (rtbLabelMessageBody.Visible)
			{
				DialogResult dlgRes = printDialog.ShowDialog();
				if (dlgRes == DialogResult.OK)
				{
					printDialog.Document = new PrintDocument();
					printDialog.Document.BeginPrint += delegate(object s1, PrintEventArgs e2) {
						_iPrintPosition = 0;
					};
					printDialog.Document.PrintPage += new PrintPageEventHandler(PrintDocument_PrintPage);
					printDialog.Document.PrinterSettings = printDialog.PrinterSettings;
					printDialog.Document.Print();
				}
			}
		}

		/// <summary>
		/// The value returned by Print becomes the start of the next page, and pages continue until
		/// it reaches the text length.
		/// </summary>
		void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			_iPrintPosition = rtbLabelMessageBody.Print(_iPrintPosition, rtbLabelMessageBody.TextLength, e);
			e.HasMorePages = _iPrintPosition < rtbLabelMessageBody.TextLength;
		}
		#endregion

		void tsmiSelectAll_Click(object sender, EventArgs e)
		{
			dgvLetters.SelectAll();
		}

		void btnAbout_Click(object sender, EventArgs e)
		{
			frmInterprocessDalveMex.Instance.SendShowAbout();
		}

		/// <summary>
		/// Adds a date-text tag of kind 419. BuildFilter sends it, but GetKeywords does not
		/// highlight it.
		/// </summary>
		void btnDateTextFilter_Click(object sender, EventArgs e)
		{
			try
			{
				string sValue = string.Empty;
				ixvoTra.Common.frmInputText dlg = new ixvoTra.Common.frmInputText(DalveMex.Resources.mid000526, DalveMex.Resources.mid000280, false);
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					sValue = dlg.TypedText;
					ctlLabelTag ctl = new ctlLabelTag(_iTagIndex, sValue, DalveMex.Resources.mid000278 + sValue,
						_lsFilterTags.Count > 0 ? DalveMex.Resources.mid000559 : string.Empty, null);
					ctl.ClosedCallback += new LabelClosedCallback(RemoveFilterTag);
					ctl.Parent = ccbFilters;
					ctl.Tag = 419;
					_lsFilterTags.Add(ctl);
					ccbFilters.Refresh();

					_iTagIndex++;

					ScheduleSearch(100);
				}
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// After OK the columns and configuration are synced, and the ribbon is refreshed. The
		/// rules choice is sent only when bUseRules changed during the dialog, and the locations
		/// reload with the current selection kept.
		/// </summary>
		void btnSettings_Click(object sender, EventArgs e)
		{
			bool bUseRules = Configuration.LocalInstance.bUseRules;

			frmSettings dlgSettings = new frmSettings();
			if(dlgSettings.ShowDialog() == DialogResult.OK)
			{
				UpdateColumns();
				frmInterprocessDalveMex.Instance.SendSyncConfig();
				frmInterprocessDalveMex.Instance.SendRefreshRibbon();
				if (Configuration.LocalInstance.bUseRules != bUseRules)
				{
					frmInterprocessDalveMex.Instance.SendRulesUsage(dlgSettings.ShouldBackupRules);
				}
                RefreshLocations(false);
			}
		}

		void btnLocations_Click(object sender, EventArgs e)
		{
			frmInterprocessDalveMex.Instance.SendShowLocationsForm(Handle, true);
		}

		/// <summary>
		/// Collects the distinct locations of the selected rows without a trailing backslash, plus
		/// every selected file path. The link request is sent only when both lists are non-empty.
		/// </summary>
		void btnFiledLink_Click(object sender, EventArgs e)
		{
			try
			{
				ClonableStringList lsLocations = new ClonableStringList();
				foreach (DataGridViewRow dgvr in dgvLetters.SelectedRows)
				{
					string sAttLocation = string.Concat(dgvr.Cells[dgColLocation.Name].Value).TrimEnd('\\');
					if (!lsLocations.Contains(sAttLocation))
						lsLocations.Add(sAttLocation);
				}

				ClonableStringList lsFiles = new ClonableStringList();
				for (int j = 0; j < dgvLetters.SelectedRows.Count; j++)
				{
					string sFile = string.Concat(dgvLetters.SelectedRows[j].Cells[dgColFullPath.Name].Value);
					lsFiles.Add(sFile);
				}

				if (lsLocations.Count > 0 && lsFiles.Count > 0)
				{
					frmInterprocessDalveMex.Instance.SendFiledLink(lsLocations, lsFiles);
				}
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
			}
		}

		#region Labels Preview


		/// <summary>
		/// Sets the saved labels after having loaded
		/// a dump on restart of the application. Performs a search with the relative labels applied.
		/// </summary>
		/// <param name="lsLabelsInfo"></param>
		public void RestoreLabels(List<ixvoTra.Common.ctlLabelTagInfo> lsLabelsInfo)
		{
			if (lsLabelsInfo == null || lsLabelsInfo.Count == 0)
				return;

			ClearFilters();
			foreach (ixvoTra.Common.ctlLabelTagInfo i in lsLabelsInfo)
			{
				if (i.iType == 415)
				{
					for (int j = 0; j < _Locations.Count; j++)
					{
						LocationInfo locationInfo = _Locations[j];
						if (locationInfo.sPath.Equals(i.sFilter))
						{
							ccboLocations.SelectedIndex = j + 1;
						}
					}
				}
				else if (i.iType == 416)
					rtbSearch.Text = i.sFilter;
				else
				{
					ctlLabelTag ctl = new ctlLabelTag(i.Id, i.sFilter, i.sText, _lsFilterTags.Count > 0 ? DalveMex.Resources.mid000559 : string.Empty, null);
					ctl.Parent = ccbFilters;
					ctl.Tag = i.iType;
					ctl.ClosedCallback += new LabelClosedCallback(RemoveFilterTag);
					if (i.iType == 414)
					{
						string[] arTicks = i.sFilter.Split(DalveMex.Resources.mid000564.ToCharArray());
						long lFromTicks = Convert.ToInt64(arTicks[0]);
						long lToTicks = Convert.ToInt64(arTicks[1]);
						// Adding ticks to MinValue, which is zero ticks, gives back the exact
						// DateTime that btnDateFilter_Click stored.
						_dtFilterFrom = DateTime.MinValue.AddTicks(lFromTicks);
						_dtFilterTo = DateTime.MinValue.AddTicks(lToTicks);
						_DateFilterTag = ctl;
					}
					else
						_lsFilterTags.Add(ctl);

					ccbFilters.Refresh();
					if (i.Id >= _iTagIndex)
						_iTagIndex = i.Id + 1;
					_bSkipShownRefresh = true;
				}
			}

			ScheduleSearch(100);
		}

		#endregion

		#region meta labels
		/// <summary>
		/// Sets the box's height to its text measured wrapped at the box width, plus 1 px, so every
		/// line is visible without scroll bars.
		/// </summary>
		void rtbMetaInfo1_SizeChanged(object sender, EventArgs e)
		{
			Graphics g = rtbMetaInfo1.CreateGraphics();
			SizeF sObject = g.MeasureString(rtbMetaInfo1.Text, rtbMetaInfo1.Font, rtbMetaInfo1.Width);
			rtbMetaInfo1.Height = Convert.ToInt32(sObject.Height + 1);
		}

		void rtbFrom_SizeChanged(object sender, EventArgs e)
		{
			Graphics g = rtbFrom.CreateGraphics();
			SizeF sObject = g.MeasureString(rtbFrom.Text, rtbFrom.Font, rtbFrom.Width);
			rtbFrom.Height = Convert.ToInt32(sObject.Height + 1);
		}

		void spMain_SplitterMoved(Object sender, SplitterEventArgs e)
		{
			rtbFrom_SizeChanged(sender, EventArgs.Empty); rtbMetaInfo1_SizeChanged(sender, EventArgs.Empty);
		}
		#endregion

		/// <summary>
		/// Works only when a single location is selected, since the all entry is a string. An
		/// available location loses every committed copy of its id, and a search and indexing pass
		/// starts at once without the debounce.
		/// </summary>
		void btnRescan_Click(object sender, EventArgs e)
		{
			LocationInfo li = ccboLocations.SelectedItem as LocationInfo;
			if (li == null)
				return;
			bool bIsHere = !li.bNotAvailable && Directory.Exists(li.sPath);

			if (!bIsHere)
			{
				ShowLocationUnavailable(li.sPath);
			}
			else
			{
				string sIndexId = _IndexMaster.GetLocationId(li.sPath);
				while (_lsCommittedIndexIds.Contains(sIndexId))
					_lsCommittedIndexIds.Remove(sIndexId);
				StartSearch();
			}
		}

		void ShowLocationUnavailable(string s)
		{
			MessageBox.Show(this, DalveMex.Resources.mid000335 + s + DalveMex.Resources.mid000361, DalveMex.Resources.mid000329, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Clears tags and text and removes the binding sort. Every location's id leaves the
		/// committed list, so the next search also re-indexes them.
		/// </summary>
		void btnClearFilters_Click(object sender, EventArgs e)
		{
			try
			{
				ClearFilters();
				bsLetters.Sort = string.Empty;
				_Locations.ForEach(locationInfo =>
					{
						string sIndexId = _IndexMaster.AttachIndex( locationInfo.sPath );
						if ( _lsCommittedIndexIds.Contains( sIndexId ) )
						{
							_lsCommittedIndexIds.Remove( sIndexId );
						}
					}
				);
				Tracer.LogInfo("Refresh Configuration");
				ScheduleSearch(100);
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		void ClearFilters()
		{
			// Count is read once, and the tag at index 0 is released that many times.
			for (int iCount = _lsFilterTags.Count, i = 0; i < iCount; i++)
			{
				_lsFilterTags[0].Release();
			}
			if (_DateFilterTag != null) _DateFilterTag.Release();
			rtbSearch.Text = string.Empty;
		}

		/// <summary>
		/// Adds a body-text tag of kind 417 and schedules a 100 ms search.
		/// </summary>
		void btnBodyFilter_Click(object sender, EventArgs e)
		{
			try
			{
				string sBody = string.Empty;
				ixvoTra.Common.frmInputText dlg = new ixvoTra.Common.frmInputText(DalveMex.Resources.mid000207, DalveMex.Resources.mid000208, false);
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					sBody = dlg.TypedText;
					ctlLabelTag ctl = new ctlLabelTag(_iTagIndex, sBody, DalveMex.Resources.mid000289 + sBody,
						_lsFilterTags.Count > 0 ? DalveMex.Resources.mid000559 : string.Empty, null);
					ctl.ClosedCallback += new LabelClosedCallback(RemoveFilterTag);
					ctl.Parent = ccbFilters;
					ctl.Tag = 417;
					_lsFilterTags.Add(ctl);
					ccbFilters.Refresh();

					_iTagIndex++;

					ScheduleSearch(100);
				}
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// Adds a subject tag of kind 418 and schedules a 100 ms search.
		/// </summary>
		void btnSubjectFilter_Click(object sender, EventArgs e)
		{
			try
			{
				string sSubject = string.Empty;
				ixvoTra.Common.frmInputText dlg = new ixvoTra.Common.frmInputText("Subject", "Enter the subject to filter by:", false);
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					sSubject = dlg.TypedText;
					ctlLabelTag ctl = new ctlLabelTag(_iTagIndex, sSubject, DalveMex.Resources.mid000529 + sSubject,
						_lsFilterTags.Count > 0 ? DalveMex.Resources.mid000559 : string.Empty, null);
					ctl.ClosedCallback += new LabelClosedCallback(RemoveFilterTag);
					ctl.Parent = ccbFilters;
					ctl.Tag = 418;
					_lsFilterTags.Add(ctl);
					ccbFilters.Refresh();

					_iTagIndex++;

					ScheduleSearch(100);
				}
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		void tsmiRefresh_Click(object sender, EventArgs e)
		{
			btnClearFilters_Click(sender, EventArgs.Empty);
		}

		/// <summary>
		/// Opens Explorer for the first selected file when its location folder exists; the argument
		/// wraps the path in two resource strings.
		/// </summary>
		void tsmiShowInFolder_Click(object sender, EventArgs e)
		{
			if (dgvLetters.SelectedRows.Count > 0)
			{
				string sAttLocation = dgvLetters.SelectedRows[0].Cells[dgColLocation.Name].Value as string;
				string sAttPath = dgvLetters.SelectedRows[0].Cells[dgColFullPath.Name].Value as string;
				if (!Directory.Exists(sAttLocation))
				{
					ShowLocationUnavailable(sAttLocation);
					return;
				}
				string sArgument = DalveMex.Resources.mid000372 + sAttPath + DalveMex.Resources.mid000363;
				Process.Start("explorer.exe", sArgument);
			}
		}

		void tsmiFiledLink_Click(object sender, EventArgs e)
		{
			btnFiledLink_Click(sender, EventArgs.Empty);
		}

		/// <summary>
		/// Writes the selected rows' visible cells as text, with ';' inside values replaced by ','.
		/// Each row loses trailing spaces and ';', and a line break follows a row unless it is the
		/// grid's last row.
		/// </summary>
		void tsmiExport_Click(object sender, EventArgs e)
		{
			if (dgvLetters.SelectedRows.Count == 0)
				return;
			string sExport = string.Empty;
			SaveFileDialog dlgSave = new SaveFileDialog();
			dlgSave.Filter = DalveMex.Resources.mid000180;
			if (dlgSave.ShowDialog() == DialogResult.OK)
			{
				foreach (DataGridViewColumn dgvc in dgvLetters.Columns)
				{
					if (dgvc.Visible)
						sExport += dgvc.HeaderText.Replace(';', ',') + DalveMex.Resources.mid000537;
				}
				sExport += DalveMex.Resources.mid000160;
				foreach (DataGridViewRow dr in dgvLetters.SelectedRows)
				{
					foreach (DataGridViewCell dc in dr.Cells)
					{
						if (dc.Visible)
							sExport += dc.Value.ToString().Replace(';', ',') + DalveMex.Resources.mid000537;
					}
					sExport = sExport.TrimEnd(' ').TrimEnd(';');
					if (dgvLetters.Rows.Count - 1 > dr.Index)
						sExport += DalveMex.Resources.mid000160;
				}
				sExport = sExport.TrimEnd('\n').TrimEnd('\r');
				File.WriteAllText(dlgSave.FileName, sExport);
			}
		}

		void tsmiOpen_Click(object sender, EventArgs e)
		{
			try
			{
				// The "all" entry has no single location to check; each file is checked as it opens.
				LocationInfo li = ccboLocations.SelectedItem as LocationInfo;
				bool bIsHere = li == null || (!li.bNotAvailable && Directory.Exists(li.sPath));
				if (!bIsHere)
				{
					ShowLocationUnavailable(li.sPath);
					return;
				}
			}
			catch
			{
				return;
			}
			if (dgvLetters.SelectedRows.Count == 0)
				return;
			if (dgvLetters.SelectedRows.Count > 1)
			{
				if (MessageBox.Show(DalveMex.Resources.mid000365, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					OpenSelectedFiles();
				}
			}
			else // Single item
			{
				OpenSelectedFiles();
			}
		}

		/// <summary>
		/// Starts each existing selected file with its default program and notifies the
		/// interprocess window after each one. Missing files are listed by name in one warning.
		/// </summary>
		void OpenSelectedFiles()
		{
			ClonableStringList cslNotFound = new ClonableStringList();
			foreach (DataGridViewRow dgvr in dgvLetters.SelectedRows)
			{
				string sProcessPath = dgvr.Cells[dgColFullPath.Name].Value as string;
				if (File.Exists(sProcessPath))
				{
					Process.Start(sProcessPath);
					frmInterprocessDalveMex.Instance.SendSetShowDalvemex();
				}
				else
				{
					string sFilename = Path.GetFileName(sProcessPath);
					cslNotFound.Add(sFilename);
				}
			}

			if (cslNotFound.Count > 0)
			{
				string sErrMsg = DalveMex.Resources.mid000333;
				foreach (string s in cslNotFound)
				{
					sErrMsg += s + DalveMex.Resources.mid000160;
				}
				MessageBox.Show(this, sErrMsg, DalveMex.Resources.mid000329, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Sorts the selected rows into files to send, missing files and unavailable locations.
		/// Errors on a single row are logged silently and the loop goes on; missing items are
		/// reported before the send.
		/// </summary>
		void tsmiSendAsAttachments_Click(object sender, EventArgs e)
		{
			Tracer.LogInfo("Sending selected files as attachments");
			try
			{
				ClonableStringList cslFiles = new ClonableStringList();
				ClonableStringList cslLocations = new ClonableStringList();
				ClonableStringList cslMissingFiles = new ClonableStringList();
				ClonableStringList cslMissingLocations = new ClonableStringList();
				Tracer.LogInfo("Collecting selected rows");

				for (int i = 0; i < dgvLetters.SelectedRows.Count; i++)
				{
					Tracer.LogInfo("Row " + i + " of " + dgvLetters.SelectedRows.Count);
					try
					{
						string sFile = dgvLetters.SelectedRows[i].Cells[dgColFullPath.Name].Value as string;
						string sLocation = dgvLetters.SelectedRows[i].Cells[dgColLocation.Name].Value as string;
						if (!string.IsNullOrEmpty(sLocation))
						{
							sLocation = sLocation.TrimEnd('\\');
						}

						if (Directory.Exists(sLocation))
						{
							if (File.Exists(sFile))
							{
								cslFiles.Add(sFile);
								if (!cslLocations.Contains(sLocation))
									cslLocations.Add(sLocation);
							}
							else
							{
								cslMissingFiles.Add(sFile);
							}
						}
						else
						{
							cslMissingLocations.Add(sLocation);
						}
					}
					catch (Exception ex)
					{
						ProcessException.DoSilentProcess(ex);
					}
				}

				Tracer.LogInfo("Checking missing items");
				ShowMissingFiles(cslMissingFiles, cslMissingLocations);

				Tracer.LogInfo("Sending " + cslFiles.Count + " files from " + cslLocations.Count + " locations");
				if (cslFiles.Count > 0 && cslLocations.Count > 0)
				{
					frmInterprocessDalveMex.Instance.SendAsAttachments(cslFiles, cslLocations);
				}
			}
			catch (Exception ex)
			{
				ProcessException.DoSilentProcess(ex);
			}
			Tracer.LogInfo("Sending selected files as attachments finished");
		}

		/// <summary>
		/// Either list may be null or empty, and a message appears only when at least one has
		/// entries.
		/// </summary>
		void ShowMissingFiles(ClonableStringList cslMissingFiles, ClonableStringList cslMissingLocations)
		{
			try
			{
				string sMessage = string.Empty;
				if (cslMissingLocations != null && cslMissingLocations.Count > 0)
				{
					sMessage += "The following locations are not available:" + DalveMex.Resources.mid000160;
					foreach (string sLocation in cslMissingLocations)
					{
						sMessage += sLocation + DalveMex.Resources.mid000160;
					}
				}

				if (cslMissingFiles != null && cslMissingFiles.Count > 0)
				{
					sMessage += "The following files could not be found:" + DalveMex.Resources.mid000160;
					foreach (string sFile in cslMissingFiles)
					{
						sMessage += sFile + DalveMex.Resources.mid000160;
					}
				}

				if (!string.IsNullOrEmpty(sMessage))
				{
					MessageBox.Show(sMessage, "Missing items", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (Exception ex)
			{
				ProcessException.DoSilentProcess(ex);
			}
		}

		/// <summary>
		/// Public hook that drops an index id from the committed list, so that location is scanned
		/// on the next indexing pass.
		/// </summary>
		public void SetLocationChanged(string sIndexId)
		{
			try
			{
				if (_lsCommittedIndexIds.Contains(sIndexId))
					_lsCommittedIndexIds.Remove(sIndexId);
			}
			catch (Exception e)
			{
				ProcessException.DoProcess(e);
			}
		}

		#region Columns
		/// <summary>
		/// Reloads configuration and unpacks the saved column layout. An empty layout or a null
		/// name saves the current grid layout, but ApplyColumns still receives the arrays unpacked
		/// before the save.
		/// </summary>
		public void UpdateColumns()
		{
			Configuration.RefreshLocal();
			string[] arNames = null;
			bool[] arVisible = null;
			frmColumnEditor.UnpackColumnsInfo(Configuration.LocalInstance.sColumnsByOrder ?? string.Empty, out arNames, out arVisible);
			if (arNames.Length == 0 || arVisible.Length == 0)
			{
				SaveCurrentColumns();
			}
			else
			{
				foreach (string sName in arNames)
				{
					if (sName == null)
					{
						SaveCurrentColumns();
						break;
					}
				}
			}
			ApplyColumns(arNames, arVisible);
		}

		/// <summary>
		/// Each saved name n maps to the column "dgCol" + n, whose display position becomes its
		/// index in the array. The scoring column is then forced to the front.
		/// </summary>
		void ApplyColumns(string[] arNames, bool[] arVisible)
		{
			try
			{
				if (arNames != null && arVisible != null)
				{
					for (int i = 0; i < arNames.Length; i++)
					{
						if (!string.IsNullOrEmpty(arNames[i]))
						{
							string sColumnName = "dgCol" + arNames[i];
							DataGridViewColumn dgvc = dgvLetters.Columns[sColumnName];
							dgvc.DisplayIndex = i;
							dgvc.Visible = arVisible[i];
						}
					}
				}
				dgColScoring.DisplayIndex = 0;
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// Reads grid positions 1 to 6, skipping scoring and full path, and stores header texts,
		/// which the designer sets to each column name without "dgCol". With the designer order
		/// these are Subject, Date, From, AttachmentNames, Location and Attachments.
		/// </summary>
		public void SaveCurrentColumns()
		{
			DataGridViewColumnCollection columns = dgvLetters.Columns;
			string[] arNames = new string[6];
			bool[] arVisible = new bool[6];
			int iCount = 0;
			for (int i = 1; i < 7; i++)
			{
				if (columns[i].Name != dgColScoring.Name && columns[i].Name != dgColFullPath.Name)
				{
					DataGridViewColumn dgvc = columns[i];
					arNames[iCount] = dgvc.HeaderText;
					arVisible[iCount] = dgvc.Visible;
					iCount++;
				}
			}
			Configuration.LocalInstance.sColumnsByOrder = frmColumnEditor.PackColumnsInfo(arNames, arVisible);
			Configuration.LocalInstance.Save();
		}
		#endregion

		#region Contextual menu for row selection
		/// <summary>
		/// Saves the current sort column and direction, which BuildTable reapplies after every
		/// batch.
		/// </summary>
		void dgvLetters_ColumnSortModeChanged(object sender, DataGridViewColumnEventArgs e)
		{
			try
			{
				Configuration.LocalInstance.sSortingColumn = dgvLetters.SortedColumn.Name;
				Configuration.LocalInstance.bSortingAscending =
					dgvLetters.SortOrder == SortOrder.Ascending;
				Configuration.LocalInstance.Save();
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		#endregion

		/// <summary>
		/// Shows the location's path and tags as a tooltip only when its display text is wider than
		/// the combo minus 6 px; the all entry (index 0) gets none.
		/// </summary>
		void ccboLocations_Hover(object sender, ixvoTra.Common.HoverEventArgs e)
		{
			if (e.itemIndex > 0)
			{
				LocationInfo li = ccboLocations.Items[e.itemIndex] as LocationInfo;
				string sToolTip = li.sPath;
				if (li.cslLocationTags.Count > 0)
					sToolTip += DalveMex.Resources.mid000279;
				foreach (string sTag in li.cslLocationTags)
				{
					sToolTip += DalveMex.Resources.mid000160 + sTag;
				}

				int iWidth = (int)Graphics.FromHwnd(ccboLocations.Handle)
						.MeasureString(li.GetDisplayText(), ccboLocations.Font).Width;
				if (iWidth > ccboLocations.Width - 6)
				{
					toolTip.Show(sToolTip, ccboLocations, e.ptWhere, 1500);
				}
				else
				{
					toolTip.Hide(ccboLocations);
				}
			}
		}


		/// <summary>
		/// Draws the locations with their search state.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ccboLocations_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Entries are shaded as checked when the all entry is active and the location is
			// search enabled, or when the entry is the one selected. The all entry itself is never
			// shaded.
			bool bChecked = e.Index > 0 ? (_iSelectedLocation == 0 ? _Locations[e.Index - 1].bSearchEnabeled : _iSelectedLocation == e.Index) : false;
			e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
			if ((e.State & DrawItemState.Selected) > 0)
				e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
			else
				e.Graphics.FillRectangle(bChecked ? Brushes.LightGray : SystemBrushes.Window, e.Bounds);
			string s = string.Empty;
			if (ccboLocations.Items[e.Index] is string)
			{
				s = ccboLocations.Items[e.Index] + "";
			}
			else
			{
				LocationInfo li = ccboLocations.Items[e.Index] as LocationInfo;
				s = li.GetDisplayText(ccboLocations, new Padding(3, 0, 3, 0));
			}
			e.Graphics.DrawString(s, e.Font, SystemBrushes.WindowText, e.Bounds.X + 3, e.Bounds.Y + e.Bounds.Height / 2 - e.Font.Height / 2);
		}
		/// <summary>
		/// Saves only the subject column's width; BuildTable detaches this handler while it
		/// auto-sizes.
		/// </summary>
		void dgvLetters_ColumnWidthChanged(Object sender, DataGridViewColumnEventArgs e)
		{
			try
			{
				if (e.Column == dgColSubject)
				{
					Configuration.LocalInstance.iSearchSubjectColumnWidthByUser = e.Column.Width;
					Configuration.LocalInstance.Save();
				}
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// Reaching the bottom of the grid asks the next refresh tick for another batch of up to
		/// 1000 rows.
		/// </summary>
		private void dgvLetters_ScrolledToEnd(object sender, EventArgs e)
		{
			_bResultsPending = true;
		}

		private void bsLetters_DataError(object sender, BindingManagerDataErrorEventArgs e)
		{
			try
			{
				ProcessException.DoSilentProcess(e.Exception);
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// Grid data errors are logged silently and cancelled, so no error dialog appears.
		/// </summary>
		private void dgvLetters_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			try
			{
				ProcessException.DoSilentProcess(e.Exception);
				e.Cancel = true;
			}
			catch (Exception m)
			{
				ProcessException.DoProcess(m);
			}
		}

		/// <summary>
		/// Hides the current location from the copy menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void cmsResults_Opening(Object sender, CancelEventArgs e)
		{
			LocationInfo li = ccboLocations.SelectedItem as LocationInfo;
			if (li == null)
				return;
			foreach (ToolStripItem tsmiItem in tsmiCopyTo.DropDownItems)
			{
				tsmiItem.Visible = tsmiItem.Text != li.sPath;
			}
		}

		public bool IsBuildingTable
		{
			get
			{
				return _bBuildingTable;
			}
			set
			{
				_bBuildingTable = value;
			}
		}

		#region Designer
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnResults;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.SplitContainer spMain;
		private System.Windows.Forms.Panel pnSearch;
		private System.Windows.Forms.Button btnDateFilter;
		private System.Windows.Forms.Panel pnLocations;
		private System.Windows.Forms.Panel pnMetaContainer;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.Button btnFiledLink;
		private System.Windows.Forms.Button btnSettings;
		private System.Windows.Forms.Button btnFromFilter;
		private System.Windows.Forms.Button btnAttachmentFilter;
		private System.Windows.Forms.FlowLayoutPanel ccbFilters;
		private ixvoTra.Common.RichTextBoxPrintable rtbLabelMessageBody;
		private System.Windows.Forms.ImageList imlSpacer;
		private System.Windows.Forms.CheckBox btnPreview;
		private System.Windows.Forms.ToolTip toolTip;
		private ixvoTra.Common.AutoCompleteComboBox ccboLocations;
		private System.Windows.Forms.ToolStripStatusLabel tsslStatusText;
		private System.Windows.Forms.ToolStripProgressBar tspbIndexing;
		private System.Windows.Forms.RichTextBox rtbSearch;
		private LettersDS dsEmailIndex;
		private System.Windows.Forms.ToolStripStatusLabel tsslMessageCount;
		private System.Windows.Forms.RichTextBox rtbFrom;
		private System.Windows.Forms.RichTextBox rtbMetaInfo1;
		private System.Windows.Forms.DataGridViewImageColumn dgColImage;
		private System.Windows.Forms.Button btnClearFilters;
		private System.Windows.Forms.Button btnBodyFilter;
		private System.Windows.Forms.Button btnSubjectFilter;
		private System.Windows.Forms.ContextMenuStrip cmsResults;
		private System.Windows.Forms.ToolStripMenuItem tsmiRefresh;
		private System.Windows.Forms.ToolStripMenuItem tsmiShowInFolder;
		private System.Windows.Forms.ToolStripMenuItem tsmiFiledLink;
		private System.Windows.Forms.ToolStripMenuItem tsmiExport;
		private System.Windows.Forms.ToolStripMenuItem tsmiOpen;
		private System.Windows.Forms.ToolStripMenuItem tsmiPrint;
		private System.Windows.Forms.ToolStripSeparator tssOpen;
		private System.Windows.Forms.ToolStripMenuItem tsmiSelectAll;
		private System.Windows.Forms.ToolStripSeparator tssLocations;
		private System.Windows.Forms.ToolStripMenuItem tsmiCopyTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiMoveTo;
		private System.Windows.Forms.Button btnAbout;
		private System.Windows.Forms.PrintDialog printDialog;
		private System.Windows.Forms.Button btnDateTextFilter;
		private System.Windows.Forms.RichTextBox rtbMetaInfo3;
		private System.Windows.Forms.ToolStripMenuItem tsmiSendAsAttachments;
		private System.Windows.Forms.ToolStripSeparator tssLink;
		private SearchResultsGrid dgvLetters;
		private System.Windows.Forms.ToolStripStatusLabel tsslWorking;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgColScoring;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgColAttachments;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgColFullPath;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgColIndexLocation;
		private System.Windows.Forms.RichTextBox rtbMetaInfo2;
		private System.Windows.Forms.Button btnLocations;
		private System.Windows.Forms.Button btnRescan;
		private System.Windows.Forms.Button btnAddLocation;
		private System.Windows.Forms.Timer tmrRefreshTable;
		private System.Windows.Forms.BindingSource bsLetters;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgColSubject;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgColDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgColFrom;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgColAttachmentNames;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgColLocation;

		/// <summary>
		/// Builds the controls. The grid columns are added in a fixed order (scoring, subject,
		/// date, from, attachment names, location, attachments, full path, index location) that
		/// SaveCurrentColumns reads by position. The form starts minimised and off the taskbar, and
		/// the table refresh timer starts enabled with its default interval.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmIndex));
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.tsslWorking = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsslStatusText = new System.Windows.Forms.ToolStripStatusLabel();
			this.tspbIndexing = new System.Windows.Forms.ToolStripProgressBar();
			this.tsslMessageCount = new System.Windows.Forms.ToolStripStatusLabel();
			this.pnResults = new System.Windows.Forms.Panel();
			this.dgvLetters = new SearchResultsGrid();
			this.dgColScoring = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgColSubject = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgColDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgColFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgColAttachmentNames = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgColLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgColAttachments = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgColFullPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgColIndexLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cmsResults = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.tssOpen = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiCopyTo = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiMoveTo = new System.Windows.Forms.ToolStripMenuItem();
			this.tssLocations = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiSendAsAttachments = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiFiledLink = new System.Windows.Forms.ToolStripMenuItem();
			this.tssLink = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiShowInFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiExport = new System.Windows.Forms.ToolStripMenuItem();
			this.bsLetters = new System.Windows.Forms.BindingSource(this.components);
			this.dsEmailIndex = new LettersDS();
			this.ccbFilters = new System.Windows.Forms.FlowLayoutPanel();
			this.pnSearch = new System.Windows.Forms.Panel();
			this.rtbSearch = new System.Windows.Forms.RichTextBox();
			this.btnDateTextFilter = new System.Windows.Forms.Button();
			this.btnSubjectFilter = new System.Windows.Forms.Button();
			this.btnBodyFilter = new System.Windows.Forms.Button();
			this.btnClearFilters = new System.Windows.Forms.Button();
			this.btnDateFilter = new System.Windows.Forms.Button();
			this.btnFromFilter = new System.Windows.Forms.Button();
			this.btnAttachmentFilter = new System.Windows.Forms.Button();
			this.btnFiledLink = new System.Windows.Forms.Button();
			this.btnSettings = new System.Windows.Forms.Button();
			this.btnPreview = new System.Windows.Forms.CheckBox();
			this.pnLocations = new System.Windows.Forms.Panel();
			this.ccboLocations = new ixvoTra.Common.AutoCompleteComboBox();
			this.btnLocations = new System.Windows.Forms.Button();
			this.btnRescan = new System.Windows.Forms.Button();
			this.lblLocation = new System.Windows.Forms.Label();
			this.btnAddLocation = new System.Windows.Forms.Button();
			this.btnAbout = new System.Windows.Forms.Button();
			this.imlSpacer = new System.Windows.Forms.ImageList(this.components);
			this.spMain = new System.Windows.Forms.SplitContainer();
			this.rtbLabelMessageBody = new ixvoTra.Common.RichTextBoxPrintable();
			this.rtbMetaInfo3 = new System.Windows.Forms.RichTextBox();
			this.rtbMetaInfo2 = new System.Windows.Forms.RichTextBox();
			this.pnMetaContainer = new System.Windows.Forms.Panel();
			this.rtbMetaInfo1 = new System.Windows.Forms.RichTextBox();
			this.rtbFrom = new System.Windows.Forms.RichTextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.printDialog = new System.Windows.Forms.PrintDialog();
			this.dgColImage = new System.Windows.Forms.DataGridViewImageColumn();
			this.tmrRefreshTable = new System.Windows.Forms.Timer(this.components);
			this.statusStrip.SuspendLayout();
			this.pnResults.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvLetters)).BeginInit();
			this.cmsResults.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsLetters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsEmailIndex)).BeginInit();
			this.pnSearch.SuspendLayout();
			this.pnLocations.SuspendLayout();
			this.spMain.Panel1.SuspendLayout();
			this.spMain.Panel2.SuspendLayout();
			this.spMain.SuspendLayout();
			this.pnMetaContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsslWorking,
			this.tsslStatusText,
			this.tspbIndexing,
			this.tsslMessageCount});
			this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.statusStrip.Location = new System.Drawing.Point(0, 456);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(800, 24);
			this.statusStrip.TabIndex = 0;
			this.statusStrip.Text = "statusStrip";
			// 
			// tsslWorking
			// 
			this.tsslWorking.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsslWorking.Image = ((System.Drawing.Image)(resources.GetObject("tsslWorking.Image")));
			this.tsslWorking.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsslWorking.Name = "tsslWorking";
			this.tsslWorking.Size = new System.Drawing.Size(16, 19);
			this.tsslWorking.Visible = false;
			// 
			// tsslStatusText
			// 
			this.tsslStatusText.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
			this.tsslStatusText.Name = "tsslStatusText";
			this.tsslStatusText.Size = new System.Drawing.Size(23, 19);
			this.tsslStatusText.Text = "Ready";
			// 
			// tspbIndexing
			// 
			this.tspbIndexing.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tspbIndexing.Name = "tspbIndexing";
			this.tspbIndexing.Size = new System.Drawing.Size(240, 18);
			this.tspbIndexing.Step = 1;
			this.tspbIndexing.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.tspbIndexing.Value = 60;
			this.tspbIndexing.Visible = false;
			// 
			// tsslMessageCount
			// 
			this.tsslMessageCount.Name = "tsslMessageCount";
			this.tsslMessageCount.Size = new System.Drawing.Size(19, 19);
			this.tsslMessageCount.Text = "Ready";
			// 
			// pnResults
			// 
			this.pnResults.Controls.Add(this.dgvLetters);
			this.pnResults.Controls.Add(this.ccbFilters);
			this.pnResults.Controls.Add(this.pnSearch);
			this.pnResults.Controls.Add(this.pnLocations);
			this.pnResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnResults.Location = new System.Drawing.Point(0, 0);
			this.pnResults.Name = "pnResults";
			this.pnResults.Size = new System.Drawing.Size(506, 456);
			this.pnResults.TabIndex = 1;
			// 
			// dgvLetters
			// 
			this.dgvLetters.AllowUserToAddRows = false;
			this.dgvLetters.AllowUserToDeleteRows = false;
			this.dgvLetters.AllowUserToResizeRows = false;
			this.dgvLetters.AutoGenerateColumns = false;
			this.dgvLetters.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgvLetters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dgvLetters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvLetters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.dgColScoring,
			this.dgColSubject,
			this.dgColDate,
			this.dgColFrom,
			this.dgColAttachmentNames,
			this.dgColLocation,
			this.dgColAttachments,
			this.dgColFullPath,
			this.dgColIndexLocation});
			this.dgvLetters.ContextMenuStrip = this.cmsResults;
			this.dgvLetters.DataSource = this.bsLetters;
			this.dgvLetters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvLetters.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dgvLetters.GridColor = System.Drawing.SystemColors.Control;
			this.dgvLetters.Location = new System.Drawing.Point(0, 50);
			this.dgvLetters.Name = "dgvLetters";
			this.dgvLetters.ReadOnly = true;
			this.dgvLetters.RowHeadersVisible = false;
			this.dgvLetters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvLetters.Size = new System.Drawing.Size(506, 406);
			this.dgvLetters.TabIndex = 6;
			this.toolTip.SetToolTip(this.dgvLetters, "Search results");
			this.dgvLetters.AddScrollToEndHandler(new System.EventHandler(this.dgvLetters_ScrolledToEnd));
			this.dgvLetters.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvLetters_CellPainting);
			this.dgvLetters.ColumnSortModeChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvLetters_ColumnSortModeChanged);
			this.dgvLetters.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvLetters_DataError);
			this.dgvLetters.SelectionChanged += new System.EventHandler(this.dgvLetters_SelectionChanged);
			this.dgvLetters.DoubleClick += new System.EventHandler(this.dgvLetters_DoubleClick);
			// 
			// dgColScoring
			// 
			this.dgColScoring.DataPropertyName = "Scoring";
			this.dgColScoring.HeaderText = "Scoring";
			this.dgColScoring.MinimumWidth = 89;
			this.dgColScoring.Name = "dgColScoring";
			this.dgColScoring.ReadOnly = true;
			this.dgColScoring.Width = 89;
			// 
			// dgColSubject
			// 
			this.dgColSubject.DataPropertyName = "Subject";
			this.dgColSubject.HeaderText = "Subject";
			this.dgColSubject.Name = "dgColSubject";
			this.dgColSubject.ReadOnly = true;
			this.dgColSubject.Width = 130;
			// 
			// dgColDate
			// 
			this.dgColDate.DataPropertyName = "Date";
			this.dgColDate.HeaderText = "Date";
			this.dgColDate.Name = "dgColDate";
			this.dgColDate.ReadOnly = true;
			this.dgColDate.Width = 80;
			// 
			// dgColFrom
			// 
			this.dgColFrom.DataPropertyName = "From";
			this.dgColFrom.HeaderText = "From";
			this.dgColFrom.Name = "dgColFrom";
			this.dgColFrom.ReadOnly = true;
			this.dgColFrom.Width = 80;
			// 
			// dgColAttachmentNames
			// 
			this.dgColAttachmentNames.DataPropertyName = "AttachmentNames";
			this.dgColAttachmentNames.HeaderText = "AttachmentNames";
			this.dgColAttachmentNames.Name = "dgColAttachmentNames";
			this.dgColAttachmentNames.ReadOnly = true;
			this.dgColAttachmentNames.Width = 93;
			// 
			// dgColLocation
			// 
			this.dgColLocation.DataPropertyName = "Location";
			this.dgColLocation.HeaderText = "Location";
			this.dgColLocation.Name = "dgColLocation";
			this.dgColLocation.ReadOnly = true;
			this.dgColLocation.Width = 80;
			// 
			// dgColAttachments
			// 
			this.dgColAttachments.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.dgColAttachments.DataPropertyName = "Attachments";
			this.dgColAttachments.FillWeight = 50F;
			this.dgColAttachments.HeaderText = "Attachments";
			this.dgColAttachments.MinimumWidth = 50;
			this.dgColAttachments.Name = "dgColAttachments";
			this.dgColAttachments.ReadOnly = true;
			this.dgColAttachments.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dgColAttachments.Width = 50;
			// 
			// dgColFullPath
			// 
			this.dgColFullPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			this.dgColFullPath.DataPropertyName = "FullPath";
			this.dgColFullPath.HeaderText = "FullPath";
			this.dgColFullPath.Name = "dgColFullPath";
			this.dgColFullPath.ReadOnly = true;
			this.dgColFullPath.Visible = false;
			// 
			// dgColIndexLocation
			// 
			this.dgColIndexLocation.DataPropertyName = "IndexLocation";
			this.dgColIndexLocation.HeaderText = "IndexLocation";
			this.dgColIndexLocation.Name = "dgColIndexLocation";
			this.dgColIndexLocation.ReadOnly = true;
			this.dgColIndexLocation.Visible = false;
			// 
			// cmsResults
			// 
			this.cmsResults.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiOpen,
			this.tsmiPrint,
			this.tssOpen,
			this.tsmiSelectAll,
			this.tsmiCopyTo,
			this.tsmiMoveTo,
			this.tssLocations,
			this.tsmiSendAsAttachments,
			this.tsmiFiledLink,
			this.tssLink,
			this.tsmiRefresh,
			this.tsmiShowInFolder,
			this.tsmiExport});
			this.cmsResults.Name = "cmsResults";
			this.cmsResults.Size = new System.Drawing.Size(184, 242);
			this.cmsResults.Opening += new System.ComponentModel.CancelEventHandler(this.cmsResults_Opening);
			// 
			// tsmiOpen
			// 
			this.tsmiOpen.Name = "tsmiOpen";
			this.tsmiOpen.Size = new System.Drawing.Size(183, 22);
			this.tsmiOpen.Text = "Open";
			this.tsmiOpen.Click += new System.EventHandler(this.tsmiOpen_Click);
			// 
			// tsmiPrint
			// 
			this.tsmiPrint.Name = "tsmiPrint";
			this.tsmiPrint.Size = new System.Drawing.Size(183, 22);
			this.tsmiPrint.Text = "Print...";
			this.tsmiPrint.Click += new System.EventHandler(this.tsmiPrint_Click);
			// 
			// tssOpen
			// 
			this.tssOpen.Name = "tssOpen";
			this.tssOpen.Size = new System.Drawing.Size(180, 6);
			// 
			// tsmiSelectAll
			// 
			this.tsmiSelectAll.Name = "tsmiSelectAll";
			this.tsmiSelectAll.Size = new System.Drawing.Size(183, 22);
			this.tsmiSelectAll.Text = "Select all";
			this.tsmiSelectAll.Click += new System.EventHandler(this.tsmiSelectAll_Click);
			// 
			// tsmiCopyTo
			// 
			this.tsmiCopyTo.Name = "tsmiCopyTo";
			this.tsmiCopyTo.Size = new System.Drawing.Size(183, 22);
			this.tsmiCopyTo.Text = "Copy to";
			// 
			// tsmiMoveTo
			// 
			this.tsmiMoveTo.Name = "tsmiMoveTo";
			this.tsmiMoveTo.Size = new System.Drawing.Size(183, 22);
			this.tsmiMoveTo.Text = "Move to";
			// 
			// tssLocations
			// 
			this.tssLocations.Name = "tssLocations";
			this.tssLocations.Size = new System.Drawing.Size(180, 6);
			// 
			// tsmiSendAsAttachments
			// 
			this.tsmiSendAsAttachments.Name = "tsmiSendAsAttachments";
			this.tsmiSendAsAttachments.Size = new System.Drawing.Size(183, 22);
			this.tsmiSendAsAttachments.Text = "Send as attachments";
			this.tsmiSendAsAttachments.Click += new System.EventHandler(this.tsmiSendAsAttachments_Click);
			// 
			// tsmiFiledLink
			// 
			this.tsmiFiledLink.Name = "tsmiFiledLink";
			this.tsmiFiledLink.Size = new System.Drawing.Size(183, 22);
			this.tsmiFiledLink.Text = "Insert filed link";
			this.tsmiFiledLink.Click += new System.EventHandler(this.tsmiFiledLink_Click);
			// 
			// tssLink
			// 
			this.tssLink.Name = "tssLink";
			this.tssLink.Size = new System.Drawing.Size(180, 6);
			// 
			// tsmiRefresh
			// 
			this.tsmiRefresh.Name = "tsmiRefresh";
			this.tsmiRefresh.Size = new System.Drawing.Size(183, 22);
			this.tsmiRefresh.Text = "Refresh";
			this.tsmiRefresh.Click += new System.EventHandler(this.tsmiRefresh_Click);
			// 
			// tsmiShowInFolder
			// 
			this.tsmiShowInFolder.Name = "tsmiShowInFolder";
			this.tsmiShowInFolder.Size = new System.Drawing.Size(183, 22);
			this.tsmiShowInFolder.Text = "Show in folder";
			this.tsmiShowInFolder.Click += new System.EventHandler(this.tsmiShowInFolder_Click);
			// 
			// tsmiExport
			// 
			this.tsmiExport.Name = "tsmiExport";
			this.tsmiExport.Size = new System.Drawing.Size(183, 22);
			this.tsmiExport.Text = "Export...";
			this.tsmiExport.Click += new System.EventHandler(this.tsmiExport_Click);
			// 
			// bsLetters
			// 
			this.bsLetters.DataMember = "Letters";
			this.bsLetters.DataSource = this.dsEmailIndex;
			this.bsLetters.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.bsLetters_DataError);
			// 
			// dsEmailIndex
			// 
			this.dsEmailIndex.DataSetName = "LettersDS";
			this.dsEmailIndex.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// ccbFilters
			// 
			this.ccbFilters.AutoSize = true;
			this.ccbFilters.Dock = System.Windows.Forms.DockStyle.Top;
			this.ccbFilters.Location = new System.Drawing.Point(0, 50);
			this.ccbFilters.Name = "ccbFilters";
			this.ccbFilters.Size = new System.Drawing.Size(506, 0);
			this.ccbFilters.TabIndex = 5;
			// 
			// pnSearch
			// 
			this.pnSearch.Controls.Add(this.rtbSearch);
			this.pnSearch.Controls.Add(this.btnDateTextFilter);
			this.pnSearch.Controls.Add(this.btnSubjectFilter);
			this.pnSearch.Controls.Add(this.btnBodyFilter);
			this.pnSearch.Controls.Add(this.btnClearFilters);
			this.pnSearch.Controls.Add(this.btnDateFilter);
			this.pnSearch.Controls.Add(this.btnFromFilter);
			this.pnSearch.Controls.Add(this.btnAttachmentFilter);
			this.pnSearch.Controls.Add(this.btnFiledLink);
			this.pnSearch.Controls.Add(this.btnSettings);
			this.pnSearch.Controls.Add(this.btnPreview);
			this.pnSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnSearch.Location = new System.Drawing.Point(0, 25);
			this.pnSearch.Name = "pnSearch";
			this.pnSearch.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
			this.pnSearch.Size = new System.Drawing.Size(506, 25);
			this.pnSearch.TabIndex = 2;
			// 
			// rtbSearch
			// 
			this.rtbSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbSearch.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbSearch.Location = new System.Drawing.Point(24, 2);
			this.rtbSearch.MaximumSize = new System.Drawing.Size(0, 18);
			this.rtbSearch.MinimumSize = new System.Drawing.Size(10, 18);
			this.rtbSearch.Multiline = false;
			this.rtbSearch.Name = "rtbSearch";
			this.rtbSearch.Size = new System.Drawing.Size(208, 18);
			this.rtbSearch.TabIndex = 10;
			this.rtbSearch.Text = "";
			this.toolTip.SetToolTip(this.rtbSearch, "Type the keywords to search for");
			this.rtbSearch.TextChanged += new System.EventHandler(this.rtbSearch_TextChanged);
			// 
			// btnDateTextFilter
			// 
			this.btnDateTextFilter.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnDateTextFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDateTextFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnDateTextFilter.Image")));
			this.btnDateTextFilter.Location = new System.Drawing.Point(232, 2);
			this.btnDateTextFilter.Name = "btnDateTextFilter";
			this.btnDateTextFilter.Size = new System.Drawing.Size(28, 22);
			this.btnDateTextFilter.TabIndex = 14;
			this.toolTip.SetToolTip(this.btnDateTextFilter, "Filter by date");
			this.btnDateTextFilter.UseVisualStyleBackColor = true;
			this.btnDateTextFilter.Click += new System.EventHandler(this.btnDateTextFilter_Click);
			// 
			// btnSubjectFilter
			// 
			this.btnSubjectFilter.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnSubjectFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSubjectFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnSubjectFilter.Image")));
			this.btnSubjectFilter.Location = new System.Drawing.Point(260, 2);
			this.btnSubjectFilter.Name = "btnSubjectFilter";
			this.btnSubjectFilter.Size = new System.Drawing.Size(24, 22);
			this.btnSubjectFilter.TabIndex = 12;
			this.toolTip.SetToolTip(this.btnSubjectFilter, "Filter by subject");
			this.btnSubjectFilter.UseVisualStyleBackColor = true;
			this.btnSubjectFilter.Click += new System.EventHandler(this.btnSubjectFilter_Click);
			// 
			// btnBodyFilter
			// 
			this.btnBodyFilter.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnBodyFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnBodyFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnBodyFilter.Image")));
			this.btnBodyFilter.Location = new System.Drawing.Point(284, 2);
			this.btnBodyFilter.Name = "btnBodyFilter";
			this.btnBodyFilter.Size = new System.Drawing.Size(24, 22);
			this.btnBodyFilter.TabIndex = 13;
			this.toolTip.SetToolTip(this.btnBodyFilter, "Filter by content");
			this.btnBodyFilter.UseVisualStyleBackColor = true;
			this.btnBodyFilter.Click += new System.EventHandler(this.btnBodyFilter_Click);
			// 
			// btnClearFilters
			// 
			this.btnClearFilters.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnClearFilters.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnClearFilters.Image = ((System.Drawing.Image)(resources.GetObject("btnClearFilters.Image")));
			this.btnClearFilters.Location = new System.Drawing.Point(0, 2);
			this.btnClearFilters.Name = "btnClearFilters";
			this.btnClearFilters.Size = new System.Drawing.Size(24, 22);
			this.btnClearFilters.TabIndex = 11;
			this.toolTip.SetToolTip(this.btnClearFilters, "Refresh");
			this.btnClearFilters.UseVisualStyleBackColor = true;
			this.btnClearFilters.Click += new System.EventHandler(this.btnClearFilters_Click);
			// 
			// btnDateFilter
			// 
			this.btnDateFilter.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnDateFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDateFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnDateFilter.Image")));
			this.btnDateFilter.Location = new System.Drawing.Point(308, 2);
			this.btnDateFilter.Name = "btnDateFilter";
			this.btnDateFilter.Size = new System.Drawing.Size(24, 22);
			this.btnDateFilter.TabIndex = 2;
			this.toolTip.SetToolTip(this.btnDateFilter, "Filter by date range");
			this.btnDateFilter.UseVisualStyleBackColor = true;
			this.btnDateFilter.Click += new System.EventHandler(this.btnDateFilter_Click);
			// 
			// btnFromFilter
			// 
			this.btnFromFilter.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnFromFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnFromFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnFromFilter.Image")));
			this.btnFromFilter.Location = new System.Drawing.Point(332, 2);
			this.btnFromFilter.Name = "btnFromFilter";
			this.btnFromFilter.Size = new System.Drawing.Size(48, 22);
			this.btnFromFilter.TabIndex = 6;
			this.toolTip.SetToolTip(this.btnFromFilter, "Filter by sender");
			this.btnFromFilter.UseVisualStyleBackColor = true;
			this.btnFromFilter.Click += new System.EventHandler(this.btnFromFilter_Click);
			// 
			// btnAttachmentFilter
			// 
			this.btnAttachmentFilter.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnAttachmentFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnAttachmentFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnAttachmentFilter.Image")));
			this.btnAttachmentFilter.Location = new System.Drawing.Point(380, 2);
			this.btnAttachmentFilter.Name = "btnAttachmentFilter";
			this.btnAttachmentFilter.Size = new System.Drawing.Size(48, 22);
			this.btnAttachmentFilter.TabIndex = 5;
			this.toolTip.SetToolTip(this.btnAttachmentFilter, "Filter by attachment");
			this.btnAttachmentFilter.UseVisualStyleBackColor = true;
			this.btnAttachmentFilter.Click += new System.EventHandler(this.btnAttachmentFilter_Click);
			// 
			// btnFiledLink
			// 
			this.btnFiledLink.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnFiledLink.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnFiledLink.Image = ((System.Drawing.Image)(resources.GetObject("btnFiledLink.Image")));
			this.btnFiledLink.Location = new System.Drawing.Point(428, 2);
			this.btnFiledLink.Name = "btnFiledLink";
			this.btnFiledLink.Size = new System.Drawing.Size(24, 22);
			this.btnFiledLink.TabIndex = 4;
			this.toolTip.SetToolTip(this.btnFiledLink, "Insert filed link");
			this.btnFiledLink.UseVisualStyleBackColor = true;
			this.btnFiledLink.Click += new System.EventHandler(this.btnFiledLink_Click);
			// 
			// btnSettings
			// 
			this.btnSettings.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.Image")));
			this.btnSettings.Location = new System.Drawing.Point(452, 2);
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.Size = new System.Drawing.Size(24, 22);
			this.btnSettings.TabIndex = 3;
			this.toolTip.SetToolTip(this.btnSettings, "Settings");
			this.btnSettings.UseVisualStyleBackColor = true;
			this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
			// 
			// btnPreview
			// 
			this.btnPreview.Appearance = System.Windows.Forms.Appearance.Button;
			this.btnPreview.AutoSize = true;
			this.btnPreview.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPreview.Image = ImageResources.GetPreviewBitmap();
			this.btnPreview.Location = new System.Drawing.Point(476, 2);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(30, 22);
			this.btnPreview.TabIndex = 7;
			this.toolTip.SetToolTip(this.btnPreview, "Show preview");
			this.btnPreview.UseVisualStyleBackColor = true;
			this.btnPreview.CheckedChanged += new System.EventHandler(this.btnPreview_CheckedChanged);
			// 
			// pnLocations
			// 
			this.pnLocations.Controls.Add(this.ccboLocations);
			this.pnLocations.Controls.Add(this.btnLocations);
			this.pnLocations.Controls.Add(this.btnRescan);
			this.pnLocations.Controls.Add(this.lblLocation);
			this.pnLocations.Controls.Add(this.btnAddLocation);
			this.pnLocations.Controls.Add(this.btnAbout);
			this.pnLocations.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnLocations.Location = new System.Drawing.Point(0, 0);
			this.pnLocations.Name = "pnLocations";
			this.pnLocations.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
			this.pnLocations.Size = new System.Drawing.Size(506, 25);
			this.pnLocations.TabIndex = 4;
			// 
			// ccboLocations
			// 
			this.ccboLocations.BackColor = System.Drawing.SystemColors.Window;
			this.ccboLocations.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ccboLocations.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ccboLocations.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ccboLocations.FormattingEnabled = true;
			this.ccboLocations.Location = new System.Drawing.Point(24, 2);
			this.ccboLocations.Name = "ccboLocations";
			this.ccboLocations.Size = new System.Drawing.Size(386, 21);
			this.ccboLocations.TabIndex = 5;
			this.toolTip.SetToolTip(this.ccboLocations, "Indexed locations");
			this.ccboLocations.Hover += new ixvoTra.Common.HoverEventHandler(this.ccboLocations_Hover);
			this.ccboLocations.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ccboLocations_DrawItem);
			this.ccboLocations.SelectedIndexChanged += new System.EventHandler(this.ccboLocations_SelectedIndexChanged);
			// 
			// btnLocations
			// 
			this.btnLocations.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnLocations.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnLocations.Image = ((System.Drawing.Image)(resources.GetObject("btnLocations.Image")));
			this.btnLocations.Location = new System.Drawing.Point(410, 2);
			this.btnLocations.Name = "btnLocations";
			this.btnLocations.Size = new System.Drawing.Size(24, 22);
			this.btnLocations.TabIndex = 7;
			this.toolTip.SetToolTip(this.btnLocations, "Manage locations");
			this.btnLocations.UseVisualStyleBackColor = true;
			this.btnLocations.Click += new System.EventHandler(this.btnLocations_Click);
			// 
			// btnRescan
			// 
			this.btnRescan.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnRescan.Enabled = false;
			this.btnRescan.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnRescan.Image = ((System.Drawing.Image)(resources.GetObject("btnRescan.Image")));
			this.btnRescan.Location = new System.Drawing.Point(434, 2);
			this.btnRescan.Name = "btnRescan";
			this.btnRescan.Size = new System.Drawing.Size(24, 22);
			this.btnRescan.TabIndex = 2;
			this.toolTip.SetToolTip(this.btnRescan, "Rescan location");
			this.btnRescan.UseVisualStyleBackColor = true;
			this.btnRescan.Click += new System.EventHandler(this.btnRescan_Click);
			// 
			// lblLocation
			// 
			this.lblLocation.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblLocation.Image = ((System.Drawing.Image)(resources.GetObject("lblLocation.Image")));
			this.lblLocation.Location = new System.Drawing.Point(0, 2);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(24, 22);
			this.lblLocation.TabIndex = 0;
			this.lblLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnAddLocation
			// 
			this.btnAddLocation.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnAddLocation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnAddLocation.Image = ((System.Drawing.Image)(resources.GetObject("btnAddLocation.Image")));
			this.btnAddLocation.Location = new System.Drawing.Point(458, 2);
			this.btnAddLocation.Name = "btnAddLocation";
			this.btnAddLocation.Size = new System.Drawing.Size(24, 22);
			this.btnAddLocation.TabIndex = 4;
			this.toolTip.SetToolTip(this.btnAddLocation, "Add location");
			this.btnAddLocation.UseVisualStyleBackColor = true;
			this.btnAddLocation.Visible = false;
			this.btnAddLocation.Click += new System.EventHandler(this.btnAddLocation_Click);
			// 
			// btnAbout
			// 
			this.btnAbout.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
			this.btnAbout.Location = new System.Drawing.Point(482, 2);
			this.btnAbout.Name = "btnAbout";
			this.btnAbout.Size = new System.Drawing.Size(24, 22);
			this.btnAbout.TabIndex = 6;
			this.toolTip.SetToolTip(this.btnAbout, "About");
			this.btnAbout.UseVisualStyleBackColor = true;
			this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
			// 
			// imlSpacer
			// 
			this.imlSpacer.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imlSpacer.ImageSize = new System.Drawing.Size(1, 18);
			this.imlSpacer.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// spMain
			// 
			this.spMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.spMain.Location = new System.Drawing.Point(0, 0);
			this.spMain.Name = "spMain";
			// 
			// spMain.Panel1
			// 
			this.spMain.Panel1.Controls.Add(this.pnResults);
			// 
			// spMain.Panel2
			// 
			this.spMain.Panel2.Controls.Add(this.rtbLabelMessageBody);
			this.spMain.Panel2.Controls.Add(this.rtbMetaInfo3);
			this.spMain.Panel2.Controls.Add(this.rtbMetaInfo2);
			this.spMain.Panel2.Controls.Add(this.pnMetaContainer);
			this.spMain.Size = new System.Drawing.Size(800, 456);
			this.spMain.SplitterDistance = 506;
			this.spMain.TabIndex = 2;
			this.spMain.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.spMain_SplitterMoved);
			// 
			// rtbLabelMessageBody
			// 
			this.rtbLabelMessageBody.BackColor = System.Drawing.SystemColors.Window;
			this.rtbLabelMessageBody.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbLabelMessageBody.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbLabelMessageBody.Location = new System.Drawing.Point(0, 56);
			this.rtbLabelMessageBody.Name = "rtbLabelMessageBody";
			this.rtbLabelMessageBody.ReadOnly = true;
			this.rtbLabelMessageBody.Size = new System.Drawing.Size(290, 400);
			this.rtbLabelMessageBody.TabIndex = 0;
			this.rtbLabelMessageBody.Text = "";
			this.toolTip.SetToolTip(this.rtbLabelMessageBody, "Message preview");
			// 
			// rtbMetaInfo3
			// 
			this.rtbMetaInfo3.BackColor = System.Drawing.SystemColors.Control;
			this.rtbMetaInfo3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbMetaInfo3.Dock = System.Windows.Forms.DockStyle.Top;
			this.rtbMetaInfo3.Location = new System.Drawing.Point(0, 42);
			this.rtbMetaInfo3.Name = "rtbMetaInfo3";
			this.rtbMetaInfo3.ReadOnly = true;
			this.rtbMetaInfo3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.rtbMetaInfo3.Size = new System.Drawing.Size(290, 14);
			this.rtbMetaInfo3.TabIndex = 8;
			this.rtbMetaInfo3.Text = "Files:";
			this.toolTip.SetToolTip(this.rtbMetaInfo3, "Message details");
			this.rtbMetaInfo3.Visible = false;
			// 
			// rtbMetaInfo2
			// 
			this.rtbMetaInfo2.BackColor = System.Drawing.SystemColors.Control;
			this.rtbMetaInfo2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbMetaInfo2.Dock = System.Windows.Forms.DockStyle.Top;
			this.rtbMetaInfo2.Location = new System.Drawing.Point(0, 28);
			this.rtbMetaInfo2.Name = "rtbMetaInfo2";
			this.rtbMetaInfo2.ReadOnly = true;
			this.rtbMetaInfo2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.rtbMetaInfo2.Size = new System.Drawing.Size(290, 14);
			this.rtbMetaInfo2.TabIndex = 10;
			this.rtbMetaInfo2.Text = "Subject:";
			this.toolTip.SetToolTip(this.rtbMetaInfo2, "Message details");
			// 
			// pnMetaContainer
			// 
			this.pnMetaContainer.AutoSize = true;
			this.pnMetaContainer.BackColor = System.Drawing.SystemColors.Control;
			this.pnMetaContainer.Controls.Add(this.rtbMetaInfo1);
			this.pnMetaContainer.Controls.Add(this.rtbFrom);
			this.pnMetaContainer.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnMetaContainer.Location = new System.Drawing.Point(0, 0);
			this.pnMetaContainer.MinimumSize = new System.Drawing.Size(0, 28);
			this.pnMetaContainer.Name = "pnMetaContainer";
			this.pnMetaContainer.Size = new System.Drawing.Size(290, 28);
			this.pnMetaContainer.TabIndex = 1;
			this.pnMetaContainer.Resize += new System.EventHandler(this.pnMetaContainer_Resize);
			// 
			// rtbMetaInfo1
			// 
			this.rtbMetaInfo1.BackColor = System.Drawing.SystemColors.Control;
			this.rtbMetaInfo1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbMetaInfo1.Dock = System.Windows.Forms.DockStyle.Top;
			this.rtbMetaInfo1.Location = new System.Drawing.Point(0, 14);
			this.rtbMetaInfo1.Name = "rtbMetaInfo1";
			this.rtbMetaInfo1.ReadOnly = true;
			this.rtbMetaInfo1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.rtbMetaInfo1.Size = new System.Drawing.Size(290, 14);
			this.rtbMetaInfo1.TabIndex = 7;
			this.rtbMetaInfo1.Text = DalveMex.Resources.mid000553;
			this.toolTip.SetToolTip(this.rtbMetaInfo1, "Attachments");
			this.rtbMetaInfo1.SizeChanged += new System.EventHandler(this.rtbMetaInfo1_SizeChanged);
			this.rtbMetaInfo1.TextChanged += new System.EventHandler(this.rtbMetaInfo1_SizeChanged);
			// 
			// rtbFrom
			// 
			this.rtbFrom.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbFrom.Dock = System.Windows.Forms.DockStyle.Top;
			this.rtbFrom.Location = new System.Drawing.Point(0, 0);
			this.rtbFrom.Name = "rtbFrom";
			this.rtbFrom.ReadOnly = true;
			this.rtbFrom.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.rtbFrom.Size = new System.Drawing.Size(290, 14);
			this.rtbFrom.TabIndex = 4;
			this.rtbFrom.Text = "From:";
			this.toolTip.SetToolTip(this.rtbFrom, "Sender");
			this.rtbFrom.SizeChanged += new System.EventHandler(this.rtbFrom_SizeChanged);
			this.rtbFrom.TextChanged += new System.EventHandler(this.rtbFrom_SizeChanged);
			// 
			// printDialog
			// 
			this.printDialog.AllowCurrentPage = true;
			this.printDialog.AllowSelection = true;
			this.printDialog.AllowSomePages = true;
			this.printDialog.UseEXDialog = true;
			// 
			// dgColImage
			// 
			this.dgColImage.DataPropertyName = "Scoring";
			this.dgColImage.FillWeight = 20F;
			this.dgColImage.HeaderText = "";
			this.dgColImage.Image = ImageResources.GetBitmap05();
			this.dgColImage.Name = "dgColImage";
			this.dgColImage.ReadOnly = true;
			// 
			// tmrRefreshTable
			// 
			this.tmrRefreshTable.Enabled = true;
			this.tmrRefreshTable.Tick += new System.EventHandler(this.tmrRefreshTable_Tick);
			// 
			// frmIndex
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 480);
			this.Controls.Add(this.spMain);
			this.Controls.Add(this.statusStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmIndex";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Search";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmIndex_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmIndex_FormClosed);
			this.Load += new System.EventHandler(this.frmIndex_Load);
			this.Shown += new System.EventHandler(this.frmIndex_Shown);
			this.SizeChanged += new System.EventHandler(this.frmIndex_SizeChanged);
			this.Resize += new System.EventHandler(this.frmIndex_Resize);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.pnResults.ResumeLayout(false);
			this.pnResults.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvLetters)).EndInit();
			this.cmsResults.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.bsLetters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsEmailIndex)).EndInit();
			this.pnSearch.ResumeLayout(false);
			this.pnSearch.PerformLayout();
			this.pnLocations.ResumeLayout(false);
			this.spMain.Panel1.ResumeLayout(false);
			this.spMain.Panel2.ResumeLayout(false);
			this.spMain.Panel2.PerformLayout();
			this.spMain.ResumeLayout(false);
			this.pnMetaContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
