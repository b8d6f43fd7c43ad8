using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ControlDesk.CANDataBaseInterfaceLayers;
using dSPACE.BusNavigator.Automation;
using dSPACE.BusNavigator.Automation.Internal;
using ButtonInstrumentsLib;
using CheckButtonLib;
using MultiStateLEDLib;
using NumericInputLib;
using SelectionBoxLib;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// This class deals with the opening, creation and deletion of .lay files for bus message in
    /// ControlDesk.
    /// A .lay is a layout file that captures the layout of bus navigator area.
    /// This is a singleton class.
    /// </summary>
    class LayFileManager
    {
        /// <summary>
        /// Maps normalized .lay paths to the creation time seen when each file was saved or
        /// scanned. It stays null until InitLayLookUp runs.
        /// </summary>
        private Dictionary<string, DateTime> m_LayLookUpTable;

        /// <summary>
        /// Created eagerly. The collections stay null until InitLayLookUp is called.
        /// </summary>
        internal static readonly LayFileManager instance = new LayFileManager();

        /// <summary>
        /// Paths of the .lay files found below the temporary layout folder.
        /// A layout is valid only if its .lay file still has the creation timestamp recorded in the look up table.
        /// </summary>
        private List<String> LayoutFilePaths;      

        /// <summary>
        /// Layouts that have been updated in the current bus configuration. Layout files that are not
        /// in this list are deleted by DeleteUnupdatedLayouts.
        /// </summary>
        private List<String> m_UpdatedLayoutsList;

        private String STR_TEMPFOLDERNAME = "temp";
        private String LAY_EXTENSION = ".lay";
        private String m_TempFolderPath = String.Empty;
        private String m_SDFFolderPath = String.Empty;
      
        private const String STR_LAYOUTFOLDERSUFFIX = "_layouts";
        // hide constructor to enforce singleton property
        private LayFileManager()
        {
        }

        /// <summary>
        /// Inits the lay look up.
        /// </summary>
        internal void InitLayLookUp()
        {
           m_LayLookUpTable = new Dictionary<string, DateTime>();
           LayoutFilePaths = new List<String>();
           m_UpdatedLayoutsList = new List<String>();
        }

        /// <summary>
        /// Clears the lay look up.
        /// </summary>
        private void ClearLayLookUp()
        {
            if (m_LayLookUpTable != null)
            {
                m_LayLookUpTable.Clear();
            }
        }

        /// <summary>
        /// Updates the new lay to look up.
        /// </summary>
        /// <param name="layFileName">Name of the lay file.</param>
        /// <param name="createTime">The create time.</param>
        private void UpdateNewLayToLookUp(String layFileName, DateTime createTime)
        {
            // Keys are lowercased before GetFullPath, so paths differing only in case share one
            // entry. Every lookup must normalize the same way.
            layFileName = Path.GetFullPath(layFileName.ToLowerInvariant());
            if (!m_LayLookUpTable.ContainsKey(layFileName))
            {
                m_LayLookUpTable.Add(layFileName, createTime);
            }
            else
            {
                // Saving the same layout again replaces the recorded creation time.
                m_LayLookUpTable[layFileName] = createTime;
            }
        }

        /// <summary>
        /// Removes the lay from look up.
        /// </summary>
        /// <param name="layFileName">Name of the lay file.</param>
        private void RemoveLayFromLookUp(String layFileName)
        {
            layFileName = Path.GetFullPath(layFileName.ToLowerInvariant());
            if (m_LayLookUpTable.ContainsKey(layFileName))
            {
                m_LayLookUpTable.Remove(layFileName);
            }
        }

        /// <summary>
        /// Sets the working folder and the temporary layout folder.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        internal void SetWorkingFolder(String folderPath)
        {
            m_SDFFolderPath = folderPath;
            SetTempFolder();
        }

        /// <summary>
        /// Deletes the temp folder.
        /// </summary>
        private void DeleteTempFolder()
        {
            try
            {
                if (Directory.Exists(m_TempFolderPath))
                {
                    Directory.Delete(m_TempFolderPath, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the temporary folder.
        /// </summary>
        /// <returns>temporary folder path</returns>
        internal String GetTempFolder()
        {
            // An empty string tells callers the temp folder is missing, for example after Dispose.
            if (Directory.Exists(m_TempFolderPath))
            {
                return m_TempFolderPath;
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Sets the temp folder and adds existing layouts to dictionary
        /// </summary>
        internal void SetTempFolder()
        {
            try
            {
                String tempFolderPath = m_SDFFolderPath + "\\" + STR_TEMPFOLDERNAME;
                // The path is stored before the folder is created. If creation fails, the
                // exception is only traced and GetTempFolder returns an empty string.
                m_TempFolderPath = tempFolderPath;
                if (!Directory.Exists(tempFolderPath))
                {
                    Directory.CreateDirectory(tempFolderPath);
                }
                else
                {
                    // Only a folder that already existed is scanned. A new one has no layouts to
                    // register.
                    AddExistingLayoutsToDictionary(tempFolderPath);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Exception occured while setting the temp folder " + e.ToString());
            }
        }

        /// <summary>
        /// Adds the existing layouts to dictionary.
        /// </summary>
        /// <param name="LayoutFolderPath">The layout folder path.</param>
        private void AddExistingLayoutsToDictionary(String LayoutFolderPath)
        {
            try
            {
                if (LayoutFilePaths == null)
                {
                    LayoutFilePaths = new List<String>();
                }
                else
                {
                    LayoutFilePaths.Clear();
                }

                if (m_UpdatedLayoutsList == null)
                {
                    m_UpdatedLayoutsList = new List<String>();
                }
                else
                {
                    m_UpdatedLayoutsList.Clear();
                }

                LayoutFilePaths.AddRange(Directory.GetFiles(LayoutFolderPath, "*" + LAY_EXTENSION));
                // Top-level files are taken above, and this call adds the .lay files of every
                // nested folder.
                DirectorySearch(LayoutFolderPath);
                if (LayoutFilePaths.Count == 0)
                {
                    return;
                }

                DateTime creationTime;
                foreach (String layFilePath in LayoutFilePaths)
                {
                    creationTime = GetLayFileCreateTime(layFilePath);
                    UpdateNewLayToLookUp(layFilePath, creationTime);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Directories the search and add layout file under folder.
        /// </summary>
        /// <param name="DirectoryPath">The directory path.</param>
        private void DirectorySearch(String DirectoryPath)
        {
            try
            {
                // Depth-first walk. Each level adds its own .lay files before descending.
                String[] subFolders = Directory.GetDirectories(DirectoryPath);
                foreach (String subFolder in subFolders)
                {
                    String[] LayFiles = Directory.GetFiles(subFolder , "*" + LAY_EXTENSION);
                    foreach (String layFile in LayFiles)
                    {
                        LayoutFilePaths.Add(layFile);
                    }
                    DirectorySearch(subFolder);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Determines whether [is valid lay exist] [the specified bn message].
        /// </summary>
        /// <param name="bnMessage">The bn message.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="layoutName">Name of the layout.</param>
        /// <returns>
        /// 	<c>true</c> if [is valid lay exist] [the specified bn message]; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsValidLayExist(IBnMessage bnMessage, Direction direction, String layoutName)
        {
            bool success = false;

            try
            {
                String folderHierarchy = GetMessageFoldersPath(bnMessage, direction);
                String layoutPath = GetLayoutCaptionNameWithPath(layoutName, folderHierarchy);

                success = IsValidLayExist(layoutPath);
            }
            catch
            {
            }
            return success;
        }

        /// <summary>
        /// Determines whether [is valid lay exist] [the specified item].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="layoutName">Name of the layout.</param>
        /// <returns>
        /// 	<c>true</c> if [is valid lay exist] [the specified item]; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsValidLayExist(Object item, String layoutName)
        {
            bool success = false;
            String folderHierarchy = String.Empty;
            try
            {
                // An item that is neither a comm matrix nor a gateway leaves the folder empty. The
                // path then becomes "\<name>.lay", resolved against the root of the current drive.
                if (item is IBnCommunicationMatrix)
                {
                    folderHierarchy = GetCommMatrixFolderPath(item as IBnCommunicationMatrix);
                }
                if (item is IBnGateway)
                {
                    folderHierarchy = GetGatewayFolderPath();
                }
                // Failures while building or checking the path are swallowed and reported as
                // false.
                String layoutPath = GetLayoutCaptionNameWithPath(layoutName, folderHierarchy);

                success = IsValidLayExist(layoutPath);
            }
            catch
            {
            }
            return success;
        }

        /// <summary>
        /// Gets the message folders path.
        /// </summary>
        /// <param name="bnMessage">The bn message.</param>
        /// <param name="direction">The direction.</param>
        /// <returns>Message's temporary layout file path.</returns>
        private String GetMessageFoldersPath(IBnMessage bnMessage, Direction direction)
        {
            // Builds temp\<controller>\<comm matrix>\<node>\<message>\<direction>, for example
            // temp\Ctrl1\Matrix1\NodeA\Msg1\Outbound. Save, open, validity check and removal must
            // all use this same layout.
            StringBuilder folderHierarchy = new StringBuilder();
            MessageDetails messageDetails = new MessageDetails();
            LayoutHelper.GetMessageDetails(bnMessage, out messageDetails);

            folderHierarchy.Append(m_TempFolderPath);
            folderHierarchy.Append("\\" + messageDetails.ControllerName);
            folderHierarchy.Append("\\" + messageDetails.CommMatrixName);
            folderHierarchy.Append("\\" + messageDetails.NWNodeName);
            folderHierarchy.Append("\\" + messageDetails.MessageName);
            folderHierarchy.Append("\\" + Convert.ToString(direction));
            return folderHierarchy.ToString();
        }

        /// <summary>
        /// Gets the comm matrix folder path.
        /// </summary>
        /// <param name="bnCommMatrix">The bn comm matrix.</param>
        /// <returns>Comm Matrix cache folder path.</returns>
        private String GetCommMatrixFolderPath(IBnCommunicationMatrix bnCommMatrix)
        {
            StringBuilder folderHierarchy = new StringBuilder();
            
            folderHierarchy.Append(m_TempFolderPath);
            // The parent of the comm matrix must be an IBnController, or the Name access throws.
            String ControllerName = (bnCommMatrix.Parent as IBnController).Name;
            folderHierarchy.Append("\\" + ControllerName);
            folderHierarchy.Append("\\" + bnCommMatrix.Name);

            return folderHierarchy.ToString(); ;
        }

        /// <summary>
        /// Gets the gateway folder path.
        /// </summary>
        /// <returns>Gateway cache folder path.</returns>
        private String GetGatewayFolderPath()
        {
            return m_TempFolderPath;
        }

        /// <summary>
        /// Gets the lay file create date.
        /// </summary>
        /// <param name="layFilePath">The lay file path.</param>
        /// <returns>Lay file created date.</returns>
        private DateTime GetLayFileCreateTime(String layFilePath)
        {
            return File.GetCreationTime(layFilePath);
        }

        /// <summary>
        /// Determines whether [is valid lay exist].
        /// </summary>
        /// <param name="layFileName">Name of the lay file.</param>
        /// <returns>
        /// 	<c>true</c> if [is valid lay exist]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsValidLayExist(String layFileName)
        {
            bool success = false;
            // Same normalization as UpdateNewLayToLookUp, lowercase first and then full path, or
            // the key is never found. File.Exists still checks the path as given.
            String layKey = Path.GetFullPath(layFileName.ToLowerInvariant());
            if (File.Exists(layFileName) && m_LayLookUpTable.ContainsKey(layKey))
            {
                DateTime creationTime = GetLayFileCreateTime(layFileName);
                DateTime recordedTime = m_LayLookUpTable[layKey];
                // A layout counts as valid only while the file keeps the creation time recorded
                // when it was saved or scanned. A file recreated outside this class gets a new
                // time and is treated as stale.
                success = creationTime.Equals(recordedTime);
            }
            return success;
        }

        /// <summary>
        /// Saves the lay file.
        /// </summary>
        /// <param name="bnMessage">The bn message.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="layout">The layout.</param>
        /// <param name="layoutCaptionName">Name of the layout caption.</param>
        internal void SaveLayFile(IBnMessage bnMessage, Direction direction, dSPACE.InstrumentationAutomation.Layout layout, String layoutCaptionName)
        {
            try
            {
                String folderHierarchy = GetMessageFoldersPath(bnMessage, direction);

                // Save failures, including errors raised in SaveLayFileInformation, are swallowed
                // here, so the caller is not told when a layout was not written.
                if (!IsFolderHierarchyExists(folderHierarchy))
                {
                    CreateDirectory(folderHierarchy);
                }

                String layoutPath = GetLayoutCaptionNameWithPath(layoutCaptionName , folderHierarchy);
                SaveLayFileInformation(layout, layoutPath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes the lay file.
        /// </summary>
        /// <param name="bnMessage">The in bn message.</param>
        /// <param name="direction">The in direction.</param>
        /// <param name="layoutCaptionName">Name of the layout caption.</param>
        internal void RemoveLayFile(IBnMessage bnMessage, Direction direction, String layoutCaptionName)
        {
            try
            {
                String folderHierarchy = GetMessageFoldersPath(bnMessage, direction);

                // The file is deleted only when it is registered in the lookup. Unregistered .lay
                // files on disk are left alone.
                if (IsFolderHierarchyExists(folderHierarchy))
                {
                    String layoutPath = GetLayoutCaptionNameWithPath(layoutCaptionName, folderHierarchy);
                    String layKey = Path.GetFullPath(layoutPath.ToLowerInvariant());
                    if (m_LayLookUpTable.ContainsKey(layKey))
                    {
                        m_LayLookUpTable.Remove(layKey);
                        if (File.Exists(layoutPath))
                        {
                            File.Delete(layoutPath);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Exception occured while deleting a lay file " + e.ToString());
            }
        }

        
        /// <summary>
        /// Removes the lay file.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="layoutName">Name of the layout.</param>
        internal void RemoveLayFile(Object item, String layoutName)
        {
            String folderHierarchy = String.Empty;
            try
            {
                if(item is IBnCommunicationMatrix)
                {
                    folderHierarchy = GetCommMatrixFolderPath(item as IBnCommunicationMatrix);
                }
                if(item is IBnGateway)
                {
                    folderHierarchy = GetGatewayFolderPath();
                }

                    // Same folder rules as SaveLayFile(Object, ...). An unrecognized item resolves
                    // to a root-level path.
                    String layoutPath = GetLayoutCaptionNameWithPath(layoutName, folderHierarchy);
                    String layKey = Path.GetFullPath(layoutPath.ToLowerInvariant());
                    if (m_LayLookUpTable.ContainsKey(layKey))
                    {
                        m_LayLookUpTable.Remove(layKey);
                        if (File.Exists(layoutPath))
                        {
                            File.Delete(layoutPath);
                        }
                    }
                
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Exception occured while deleting a lay file " + e.ToString());
            }
        }

        /// <summary>
        /// Saves the lay file.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="layout">The layout.</param>
        /// <param name="layoutCaptionName">Name of the layout caption.</param>
        internal void SaveLayFile(Object item, dSPACE.InstrumentationAutomation.Layout layout, String layoutCaptionName)
        {
            String folderHierarchy = String.Empty;
            try
            {
                if(item is IBnCommunicationMatrix)
                {
                    folderHierarchy = GetCommMatrixFolderPath(item as IBnCommunicationMatrix);
                }
                if(item is IBnGateway)
                {
                    folderHierarchy = GetGatewayFolderPath();
                }
                if (!IsFolderHierarchyExists(folderHierarchy))
                {
                    CreateDirectory(folderHierarchy);
                }

                String layoutPath = GetLayoutCaptionNameWithPath(layoutCaptionName, folderHierarchy);
                SaveLayFileInformation(layout, layoutPath);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Replaces the temp folder with a copy of the saved layouts of the given bus configuration
        /// and re-registers them. Example: "D:\cfg\Bus1.xyz" reads m_SDFFolderPath +
        /// "\Bus1_layouts".
        /// </summary>
        internal void DuplicateSavedLayoutsForConfig(String BusConfigName)
        {
            try
            {
                String tempFolder = m_SDFFolderPath + "\\" + STR_TEMPFOLDERNAME;
                if (Directory.Exists(tempFolder))
                {
                    // The whole temp folder and the lookup are reset first, so layouts of the
                    // previous configuration never survive the switch.
                    Directory.Delete(tempFolder, true);
                }
                InitLayLookUp();

                if (!String.IsNullOrEmpty(BusConfigName))
                {
                    BusConfigName = Path.GetFileName(BusConfigName);
                    // The name must contain a dot. Otherwise LastIndexOf gives -1, Substring
                    // throws, and the catch below rethrows.
                    BusConfigName = BusConfigName.Substring(0, BusConfigName.LastIndexOf("."));
                    String configLayoutFolder = m_SDFFolderPath + "\\" + BusConfigName + STR_LAYOUTFOLDERSUFFIX;
                    if (!Directory.Exists(configLayoutFolder))
                    {
                        // No saved layouts for this configuration: the temp folder is only
                        // recreated, empty.
                        SetTempFolder();
                        return;
                    }

                    CopyAll(new DirectoryInfo(configLayoutFolder), new DirectoryInfo(tempFolder));
                }

                // Rescans the copied files, recording their creation times as they are after the
                // copy.
                SetTempFolder();
            }
            catch
            {
                // Recreates the temp folder before rethrowing, so later saves still have a folder
                // to write into.
                SetTempFolder();
                throw;
            }
        }

        /// <summary>
        /// Copies the temp folder into m_SDFFolderPath\&lt;BusConfigName&gt;_layouts, replacing
        /// that folder. BusConfigName is appended verbatim, with no stripping of directory or
        /// extension.
        /// </summary>
        internal void CopyExistingLayoutsToDirectory(String BusConfigName)
        {
            // With no registered layouts the existing configuration folder is left as it is, not
            // wiped.
            if (m_LayLookUpTable.Count == 0)
            {
                return;
            }

            try
            {
                String configLayoutFolder = m_SDFFolderPath + "\\" + BusConfigName + STR_LAYOUTFOLDERSUFFIX;
                CopyAll(new DirectoryInfo(m_TempFolderPath), new DirectoryInfo(configLayoutFolder));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors source into target recursively. Anything already in target is deleted first.
        /// </summary>
        private void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            if (!Directory.Exists(target.FullName))
            {
                Directory.CreateDirectory(target.FullName);
                
            }
            else
            {
                Directory.Delete(target.FullName, true);
                Directory.CreateDirectory(target.FullName);
            }

            // Copy each file into it's new directory.
            foreach (FileInfo fi in source.GetFiles("*.lay", SearchOption.TopDirectoryOnly))
            {
                // A layout still open in the collection under this file name is saved over its
                // source file first, so the copy holds its current state.
                if (LayoutSupportDetails.instance.LayoutCollection.Item(fi.Name) != null)
                {
                    LayoutSupportDetails.instance.LayoutCollection.Item(fi.Name).Save(fi.FullName);
                }
                fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
                
            }
            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // CreateSubdirectory makes the folder exist, so the recursive call takes the
                // delete-and-recreate branch on an empty folder.
                DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir);
            }
        }

        /// <summary>
        /// Determines whether [is folder hierarchy exists] [the specified bn message].
        /// </summary>
        /// <param name="folderHierarchy">The folder hierarchy.</param>
        /// <returns>
        /// 	<c>true</c> if [is folder hierarchy exists] [the specified bn message]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsFolderHierarchyExists(String folderHierarchy)
        {
            bool success = false;

            try
            {
                success = Directory.Exists(folderHierarchy);
            }
            catch
            {
            }
            return success;
        }

        /// <summary>
        /// Creates the folder hierarchy.
        /// </summary>
        /// <param name="folderHierarchy">The folder hierarchy.</param>
        private void CreateDirectory(String folderHierarchy)
        {
            try
            {
                Directory.CreateDirectory(folderHierarchy);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the lay file information.
        /// </summary>
        /// <param name="layout">The layout.</param>
        /// <param name="layFileName">Name of the lay file.</param>
        private void SaveLayFileInformation(dSPACE.InstrumentationAutomation.Layout layout, String layFileName)
        {
            try
            {
                layout.Save(layFileName);

                // The creation time is read after Save and recorded, which is what IsValidLayExist
                // later compares against.
                DateTime creationTime = GetLayFileCreateTime(layFileName);
                UpdateNewLayToLookUp(layFileName, creationTime);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the name of the layout caption.
        /// </summary>
        /// <param name="layoutName">Name of the layout.</param>
        /// <param name="folderHierarchy">The folder hierarachy.</param>
        /// <returns>Layout Caption Name.</returns>
        private String GetLayoutCaptionNameWithPath(String layoutName, String folderHierarchy)
        {
            // Joins folder, name and extension, for example "C:\sdf\temp" + "L1" gives
            // "C:\sdf\temp\L1.lay". The result is not normalized.
            return folderHierarchy + "\\" + layoutName + LAY_EXTENSION;
        }

        /// <summary>
        /// Gets the name of the layout caption message.
        /// </summary>
        /// <param name="bnMessage">The bn message.</param>
        /// <param name="layoutType">The layout type.</param>
        /// <returns>Layout Caption Name for a message.</returns>
        internal String GetLayoutCaptionNameWithPath(IBnMessage bnMessage, LayoutType layoutType)
        {
            String LayoutName = String.Empty;
            String LayoutFolderPath = String.Empty;
            String LayoutCaptionName = String.Empty;
            // Returns the path in the same lowercased full-path form as the lookup keys. For any
            // other layout type it returns an empty string, which AddUpdatedLayout does not
            // record.
            if (layoutType == LayoutType.TXLayout)
            {
                LayoutName = LayoutUniqueIDGenerator.instance.GetMessageLayoutID(bnMessage, Direction.Outbound, false);
                LayoutFolderPath = GetMessageFoldersPath(bnMessage, Direction.Outbound);
            }
            else if (layoutType == LayoutType.RXLayout)
            {
                LayoutName = LayoutUniqueIDGenerator.instance.GetMessageLayoutID(bnMessage, Direction.Input, false);
                LayoutFolderPath = GetMessageFoldersPath(bnMessage, Direction.Input);
            }
            else
            {
                return String.Empty;
            }

            LayoutCaptionName = GetLayoutCaptionNameWithPath(LayoutName, LayoutFolderPath);

            try
            {
                LayoutCaptionName = Path.GetFullPath(LayoutCaptionName.ToLowerInvariant());
            }
            catch (PathTooLongException)
            {
                // Rethrows with the offending path as the message.
                throw new PathTooLongException(LayoutCaptionName);
            }

            return LayoutCaptionName;
        }

        /// <summary>
        /// Gets the name of the layout caption.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Layout Caption Name</returns>
        internal String GetLayoutCaptionNameWithPath(Object item)
        {
            String LayoutName = String.Empty;
            String LayoutFolderPath = String.Empty;
            String LayoutCaptionName = String.Empty;

            if(item is IBnCommunicationMatrix)
            {
                LayoutFolderPath = GetCommMatrixFolderPath(item as IBnCommunicationMatrix);
                LayoutName = (item as IBnCommunicationMatrix).StatusLayoutName;
            }
            if(item is IBnGateway)
            {
                LayoutFolderPath = GetGatewayFolderPath();
                LayoutName = (item as IBnGateway).GatewayLayoutName;
            }

            LayoutCaptionName = GetLayoutCaptionNameWithPath(LayoutName, LayoutFolderPath);
            // Normalized the same way as lookup keys, so DeleteUnupdatedLayouts can compare it
            // with scanned paths.
            LayoutCaptionName = Path.GetFullPath(LayoutCaptionName.ToLowerInvariant());
            return LayoutCaptionName;
        }

        /// <summary>
        /// Opens the layout from lay.
        /// </summary>
        /// <param name="bnMessage">The bn message.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="layoutName">Name of the layout.</param>
        /// <returns></returns>
        internal dSPACE.InstrumentationAutomation.Layout OpenLayoutFromLay(IBnMessage bnMessage, Direction direction, String layoutName)
        {
            try
            {
                String folderHierarchy = GetMessageFoldersPath(bnMessage, direction);
                String layoutPath = GetLayoutCaptionNameWithPath(layoutName, folderHierarchy);

                // Any failure is replaced by a LayoutException, and the original exception is not
                // attached.
                return LayoutSupportDetails.instance.LayoutCollection.Open(layoutPath);
            }
            catch
            {
                throw new LayoutException("Error...: Error opening Layout.");
            }
        }

        /// <summary>
        /// Opens the layout from lay.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="layoutName">Name of the layout.</param>
        internal void OpenLayoutFromLay(Object item, String layoutName)
        {
            String folderHierarchy = String.Empty;
            try
            {
                if(item is IBnCommunicationMatrix)
                {
                    folderHierarchy = GetCommMatrixFolderPath(item as IBnCommunicationMatrix);                   
                }
                if(item is IBnGateway)
                {
                    folderHierarchy = GetGatewayFolderPath();
                }

                String layoutPath = GetLayoutCaptionNameWithPath(layoutName, folderHierarchy);
                LayoutSupportDetails.instance.LayoutCollection.Open(layoutPath);


            }
            catch
            {
                throw new LayoutException("Error...: Error opening Layout.");
            }
        }

        /// <summary>
        /// Returns the stored position of a deleted layout with this name and removes that entry,
        /// so each position is handed out only once. Top and Left stay 0 when no entry matches.
        /// </summary>
        internal void GetLayoutPositionDetails(String layoutName, out int Top, out int Left)
        {
            Top = 0;
            Left = 0;
            int index = -1;

            try
            {
                String Name = layoutName.ToLowerInvariant();

                foreach (LayoutSupportDetails.LayoutPositionDetails p in LayoutSupportDetails.m_DeletedLayoutPosDetailsList)
                {
                    if (String.Compare(p.LayoutName.ToLowerInvariant(), Name, true) == 0)
                    {
                        Top = p.Top;
                        Left = p.Left;
                        index = LayoutSupportDetails.m_DeletedLayoutPosDetailsList.IndexOf(p);
                        break;
                    }
                }

                if (index != -1)
                {
                    LayoutSupportDetails.m_DeletedLayoutPosDetailsList.RemoveAt(index);
                }
            }
            catch
            {
            }
        }

        internal String AddUpdatedLayout(IBnMessage bnMessage, LayoutType layoutType)
        {
            String LayoutPath = GetLayoutCaptionNameWithPath(bnMessage, layoutType);
            if (!String.IsNullOrEmpty(LayoutPath))
            {
                // Paths are appended without a duplicate check; duplicates only repeat a harmless
                // match in DeleteUnupdatedLayouts.
                m_UpdatedLayoutsList.Add(LayoutPath);
            }
            return LayoutPath;
        }

        internal String AddUpdatedLayout(Object item)
        {
            String LayoutPath = GetLayoutCaptionNameWithPath(item);
            if (!String.IsNullOrEmpty(LayoutPath))
            {
                m_UpdatedLayoutsList.Add(LayoutPath);
            }
            return LayoutPath;
        }

        /// <summary>
        /// Deletes every .lay file found by the last scan that has not been reported through
        /// AddUpdatedLayout since. With an empty updated list nothing is deleted, so a
        /// configuration that reports no layouts keeps all old files.
        /// </summary>
        internal void DeleteUnupdatedLayouts()
        {
            if (m_UpdatedLayoutsList.Count == 0)
            {
                return;
            }

            // The copy lets matched entries be blanked while LayoutFilePaths keeps its indexes.
            // Entries removed from LayoutFilePaths below do not disturb the loop, which walks the
            // copy.
            String[] LayoutPath = new String[LayoutFilePaths.Count];
            LayoutFilePaths.CopyTo(LayoutPath);

            foreach (String s in m_UpdatedLayoutsList)
            {
                for (int iTemp = 0; iTemp < LayoutFilePaths.Count; iTemp++)
                {
                    // LayoutFilePaths holds paths as Directory.GetFiles returned them, while
                    // updated paths are lowercased full paths. The case-insensitive compare is
                    // what lets them match.
                    if (String.Compare(s, LayoutFilePaths[iTemp], true) == 0)
                    {
                        LayoutPath[iTemp] = String.Empty;
                        // Only the first matching entry is cleared for each updated path.
                        break;
                    }
                }
            }
            for (int i = 0; i < LayoutPath.Length; i++ )
            {
                String tempFileName = LayoutPath[i];
                if (!String.IsNullOrEmpty(tempFileName))
                {
                    // A path is removed from LayoutFilePaths only when its file existed and was
                    // deleted.
                    if (File.Exists(Path.GetFullPath(tempFileName)))
                    {
                        File.Delete(Path.GetFullPath(tempFileName));
                        LayoutFilePaths.Remove(tempFileName);
                    }
                }
            }
            m_UpdatedLayoutsList.Clear();
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        internal void Dispose()
        {
            // Deletes the whole temp folder along with all unsaved layouts in it. The lists become
            // null, so InitLayLookUp must run again before the instance is used.
            ClearLayLookUp();
            DeleteTempFolder( );
            m_TempFolderPath = String.Empty;

            if (LayoutFilePaths != null)
            {
                LayoutFilePaths.Clear();
                LayoutFilePaths = null;
            }

            if (m_UpdatedLayoutsList != null)
            {
                m_UpdatedLayoutsList.Clear();
                m_UpdatedLayoutsList = null;
            }
        }
    }

    /// <summary>
    /// Layout Exception.
    /// </summary>
    [Serializable]
    public class LayoutException : System.ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public LayoutException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public LayoutException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
