using DevExpress.Utils;
using DevExpress.XtraBars;
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
    /// <summary>
    /// This class provides a collection of most recently opened files
    /// </summary>
    internal class RecentProjects : IRecentProjects
    {
        #region -- Members --
        private int maxItemsInList;
        private bool initializeIsRunning;
        #endregion

        #region -- Constructor --
        /// <summary>
        /// Constructor
        /// </summary>
        public RecentProjects()
        {
            // The handler is attached once per instance and never detached, so each extra instance
            // adds another subscriber to the same shared list.
            BarKeeperPart.MostRecentlyUsedListProject.ListItemClick += new ListItemClickEventHandler(MostRecentlyUsedListProject_ListItemClick);
            // Default cap until Initialize sets a caller-supplied one; the shown code does not
            // clamp it.
            maxItemsInList = 10;
        }
        #endregion

        #region -- Methods -- Interface --

        /// <summary>
        /// Use this method to initialize the list of recently used files.
        /// </summary>
        /// <param name="filePathList">
        /// A list of files which should be added as recently used files.
        /// The filePathList can be null.
        /// </param>
        /// <param name="maxItems">
        /// The maximum number of files which are allowed in the list.
        /// The maximum value which is allowed is 10.
        /// </param>
        ///<exclude/>
        public void Initialize(StringCollection filePathList, int maxItems)
        {
            // While this flag is set, Add appends instead of prepending, so the persisted order
            // (newest first) is rebuilt as given.
            initializeIsRunning = true;

            // set new maximum value
            maxItemsInList = maxItems;
            if (filePathList != null)
            {
                foreach (string filePath in filePathList)
                {
                    // A path that appears twice in the input is moved to the end on its second
                    // Add, leaving one copy.
                    Add(filePath);
                }
            }
            initializeIsRunning = false;
        }

        /// <summary>
        /// Use this method to add a file to an existing list of recently used files.
        /// </summary>
        /// <param name="filePath">
        /// The file path of the file which should be added. The file path must contain
        /// the file name too.
        /// </param>
        ///<exclude/>
        public void Add(string filePath)
        {
            // Removing a duplicate first keeps each path at most once, so re-opening a project
            // moves it to the top rather than adding a second entry.
            foreach (string recentProject in BarKeeperPart.MostRecentlyUsedListProject.Strings)
            {
                if (recentProject == filePath)
                {
                    BarKeeperPart.MostRecentlyUsedListProject.Strings.Remove(filePath);
                    // The break is required because the collection was just modified inside the
                    // foreach over it.
                    break;
                }
            }

            // Only one entry is dropped per call, the oldest at the end; with a cap of 10 and 10
            // entries, adding an 11th removes index 9 first. During Initialize the entries arrive
            // newest first, so a full list takes no more of them.
            if (BarKeeperPart.MostRecentlyUsedListProject.Strings.Count >= maxItemsInList)
            {
                if (initializeIsRunning)
                {
                    return;
                }
                // Outside Initialize, with a cap of zero or less this runs on an empty list and
                // RemoveAt(-1) throws.
                BarKeeperPart.MostRecentlyUsedListProject.Strings.RemoveAt(BarKeeperPart.MostRecentlyUsedListProject.Strings.Count-1);
            }
            // During Initialize, items arrive oldest-last, so appending preserves their order;
            // normal adds go to the front as the most recent.
            if (initializeIsRunning)
            {
                BarKeeperPart.MostRecentlyUsedListProject.Strings.Add(filePath);
            }
            else
            {
                BarKeeperPart.MostRecentlyUsedListProject.Strings.Insert(0, filePath);
            }
        }

        /// <summary>
        /// Use this method to remove a file from the list of recently used files.
        /// </summary>
        /// <param name="filePath">
        /// The file path of the file that should be removed.
        /// </param>
        ///<exclude/>
        public void Remove(string filePath)
        {
            try
            {
                // A path not in the list is ignored; any exception during removal is swallowed so
                // callers never see a failure here.
                if (BarKeeperPart.MostRecentlyUsedListProject.Strings.Contains(filePath))
                {
                    BarKeeperPart.MostRecentlyUsedListProject.Strings.Remove(filePath);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Use this method to clear the list of recently used files.
        /// </summary>
        ///<exclude/>
        public void Clear()
        {
            BarKeeperPart.MostRecentlyUsedListProject.Strings.Clear();
        }
        #endregion


        /// <summary>
        /// This event is raised when a recently used project was clicked
        /// </summary>
        ///<exclude/>
        public event EventHandler RecentProjectClick;

        /// <summary>
        /// The clicked path is passed as the event sender, not this object, so subscribers read the
        /// path from the sender argument.
        /// </summary>
        private void MostRecentlyUsedListProject_ListItemClick(object sender, ListItemClickEventArgs e)
        {
            if (RecentProjectClick != null)
            {
                EventArgs eventArgs = new EventArgs();
                // e.Index indexes the displayed strings, which are the same list Add and Remove
                // maintain.
                RecentProjectClick(BarKeeperPart.MostRecentlyUsedListProject.Strings[e.Index], eventArgs);
            }
        }

        /// <summary>
        /// Gets a string array which contains the recently used files
        /// </summary>
        ///<exclude/>
        public StringCollection GetItems()
        {
            // A copy is returned, so callers can change it without touching the displayed list.
            StringCollection recentProjectFileList = new StringCollection();
            foreach (string recentProject in BarKeeperPart.MostRecentlyUsedListProject.Strings)
            {
                recentProjectFileList.Add(recentProject);
            }

            return recentProjectFileList;
        }
    }
}
