/*
 * Opens, closes, updates and checks the layouts of bus messages (RX and TX), communication
 * matrices (TX status) and gateways. For each request it asks LayoutFactory for a layout manager
 * and hands the create, update or close step to that manager. There are two paths: the typed path
 * takes a LayoutType and serves messages and matrices, and the untyped path serves gateways and
 * matrices. Both paths share m_LastClosedView and m_LastUpdatedView. When the layout that was last
 * closed is also the one last updated, opening a different layout first deletes the layouts that
 * were not updated. The Update methods hide a layout before updating it, which sets both fields to
 * the same layout. Setup goes through InitLayoutGenerator, the SDFFilePath setter (which also
 * starts the lay file manager) and the macro setters, and Dispose clears the shared helpers again.
 */
using System;
using dSPACE.BusNavigator.Automation.Internal;
using dSPACE.BusNavigator.Internal;
using dSPACE.BusNavigator.Automation;
using System.Diagnostics;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// This class implements the Bus Navigator ControlDesk Layout Generator.
    /// This class provides some methods and members to enable or disable BN LayoutGenerator.
    /// </summary>
    /// <example>
    /// <code>
    /// LayoutGenerator.TXNameMacro       - Get or Set TXNameMacro.
    /// LayoutGenerator.RXNameMacro       - Get or Set RXNameMacro.
    /// LayoutGenerator.SDFFilePath       - Get or Set SDFFilePath.
    /// LayoutGenerator.HideRXView(Item)  - Closes RX Layout of the message on ControlDesk.
    /// LayoutGenerator.HideTXView(Item)  - Closes TX Layout of the message on ControlDesk.
    /// LayoutGenerator.HideView(Item)    - closes the Discrete gateway or TX Status layout on ControlDesk.
    /// LayoutGenerator.ShowRXView(Item)  - Opens RX Layout of the message on ControlDesk.
    /// LayoutGenerator.ShowTXView(Item)  - Opens TX Layout of the message on ControlDesk.
    /// 
    /// LayoutGenerator.IsViewAvailable(Item)   - Check if the Discrete gateway or TX Status layout is valid.
    /// LayoutGenerator.IsRXViewAvailable(Item) - Check if the RX layout of the message is valid.
    /// LayoutGenerator.IsTXViewAvailable(Item) - Check if the TX layout of the message is valid.
    /// 
    /// LayoutGenerator.IsViewVisible(Item)   - Check if the Discrete gateway or TX Status layout is already Opened on ControlDesk.
    /// LayoutGenerator.IsRXViewVisible(Item) - Check if the RX layout of the message is already Opened on ControlDesk.
    /// LayoutGenerator.IsTXViewVisible(Item) - Check if the TX layout of the message is already Opened on ControlDesk.
    /// 
    /// LayoutGenerator.ShowView(Item)        - Opens the Discrete Gateway or TX Status layout on ControlDesk.
    /// LayoutGenerator.UpdateRXView(Item)    - Closes the RX layout of the message and updates it.
    /// LayoutGenerator.UpdateTXView(Item)    - Closes the TX layout of the message and updates it.
    /// 
    /// LayoutGenerator.UpdateView(Item)                                    - Closes the Discrete gateway or TX Status layout and updates it.
    /// LayoutGenerator.SaveExistingLayouts(BusConfigurationName)           - Saves the existing layouts for the bus configuration.
    /// LayoutGenerator.LoadLayoutsForConfig(BusConfigurationName)          - Copies the saved layouts of the bus configuration.
    /// LayoutGenerator.InitLayoutGenerator(swapApplicationObj, valueAccess)- Initialize the Layout Support Details (SWAP, ValueAccess).
    /// </code>
    /// </example>
    public class BusNavigatorLayoutGeneratorCD : IBnLayoutGenerator, IControlDeskLayoutGenerator, IDisposable
    {
        /// <summary>
        /// Holds the last non-empty value accepted by the SDFFilePath setter; an empty value throws
        /// before this field is touched.
        /// </summary>
        private string m_SDFFilePath = string.Empty;
        private string m_TXMacroName = string.Empty;
        private string m_RXMacroName = string.Empty;
        /// <summary>
        /// Caption name with path of the layout most recently closed by CloseView. It is compared
        /// with m_LastUpdatedView when a layout is opened.
        /// </summary>
        private string m_LastClosedView = string.Empty;
        /// <summary>
        /// Value returned by LayFileManager.AddUpdatedLayout after the most recent successful
        /// UpdateLayout call. OpenView resets it to empty after deleting the layouts that were not
        /// updated.
        /// </summary>
        private string m_LastUpdatedView = string.Empty;
        /// <summary>
        /// Creates and opens the layout of one message, or of a matrix with TXStatusLayout, and
        /// returns the result of CreateLayout. A null manager from the factory is turned into a
        /// LayoutException.
        /// </summary>
        private bool OpenView(object layoutObject, LayoutType layoutType)
        {
            bool IsOpenViewSuccess = false;
            string generatedLayoutNameWithPath = string.Empty;
            try
            {
                ILayoutManager layoutManager = LayoutFactory.GetLayoutManager(layoutObject, layoutType);
                if (layoutManager == null)
                    throw new LayoutException("Error...:Error getting layout manager");

                try
                {
                    // The caption path is built before anything is created. If it is too long, the
                    // error is reported and false is returned without opening anything.
                    generatedLayoutNameWithPath = LayFileManager.instance.GetLayoutCaptionNameWithPath(layoutObject as IBnMessage, layoutType);
                }
                catch (System.IO.PathTooLongException exp)
                {
                    string[] exceptionParam = new string[1];
                    exceptionParam[0] = exp.Message;
                    IsOpenViewSuccess = false;

                    // The message is shown and logged only once an error handler has been set
                    // through SetErrorHandler; otherwise the method just returns false.
                    if (BusNavigatorErrorHandlerCD.Errorhandler != null)
                    {
                        dSPACE.BusNavigator.BusConfigurationDocument.ErrorHandler.Show(Convert.ToInt32(ControlDeskErrorID.E_LAYOUT_EXCEEDS_MAX_PATH), Severity.Error, DialogFormat.Message, exceptionParam);
                        dSPACE.BusNavigator.BusConfigurationDocument.ErrorHandler.AddToLogFile(Convert.ToInt32(ControlDeskErrorID.E_LAYOUT_EXCEEDS_MAX_PATH), Severity.Error, exceptionParam);
                    }

                    return IsOpenViewSuccess;
                }

                // Example: UpdateRXView on layout A sets both the last closed and the last updated
                // value to A. Opening A again leaves everything in place. Opening layout B meets
                // all five conditions, so the layouts that were not updated are deleted and both
                // fields are cleared. The comparisons ignore case, and an empty value on any side
                // skips the cleanup.
                if (!string.IsNullOrEmpty(m_LastClosedView) &&
                    !string.IsNullOrEmpty(m_LastUpdatedView) &&
                    !string.IsNullOrEmpty(generatedLayoutNameWithPath) &&
                    string.Compare(m_LastClosedView, m_LastUpdatedView, true) == 0 &&
                    string.Compare(m_LastUpdatedView, generatedLayoutNameWithPath, true) != 0)
                {
                    LayFileManager.instance.DeleteUnupdatedLayouts();
                    m_LastClosedView = string.Empty;
                    m_LastUpdatedView = string.Empty;
                }
                // The result of CreateLayout is returned unchanged, so false from the manager
                // reaches the caller as false.
                IsOpenViewSuccess = layoutManager.CreateLayout();
            }
            catch (Exception ex)
            {
                // The stack trace is written to the trace output and the original exception is
                // rethrown, so the false assigned here is never returned.
                Trace.WriteLine("Error...: Error generating layout." + Environment.NewLine + ex.StackTrace);
                IsOpenViewSuccess = false;
                throw;
            }
            return IsOpenViewSuccess;
        }
        /// <summary>
        /// Updates one message or matrix layout through its manager. After that it records what
        /// AddUpdatedLayout returns as the last updated view. If UpdateLayout throws,
        /// m_LastUpdatedView keeps its previous value.
        /// </summary>
        private bool UpdateView(object layoutObject, LayoutType layoutType)
        {
            bool IsUpdateViewSuccess = false;
            try
            {
                ILayoutManager layoutManager = LayoutFactory.GetLayoutManager(layoutObject, layoutType);
                if (layoutManager == null)
                    throw new LayoutException("Error...:Error getting layout manager");
                IsUpdateViewSuccess = layoutManager.UpdateLayout();
                m_LastUpdatedView = LayFileManager.instance.AddUpdatedLayout(layoutObject as IBnMessage, layoutType);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error...: Error generating layout." + Environment.NewLine + ex.StackTrace);
                IsUpdateViewSuccess = false;
                throw;
            }
            return IsUpdateViewSuccess;
        }
        /// <summary>
        /// Untyped counterpart of the typed OpenView, used for gateways and matrices. It runs the
        /// same cleanup check before CreateLayout. It has no separate handler for an over-long
        /// path, so that exception goes through the general catch and is rethrown.
        /// </summary>
        private bool OpenView(object layoutObject)
        {
            bool IsOpenViewSuccess = false;
            string generatedLayoutNameWithPath = string.Empty;
            try
            {
                ILayoutManager layoutManager = LayoutFactory.GetLayoutManager(layoutObject);
                if (layoutManager == null)
                    throw new LayoutException("Error...:Error getting layout manager");

                generatedLayoutNameWithPath = LayFileManager.instance.GetLayoutCaptionNameWithPath(layoutObject);

                if (!string.IsNullOrEmpty(m_LastClosedView) &&
                    !string.IsNullOrEmpty(m_LastUpdatedView) &&
                    !string.IsNullOrEmpty(generatedLayoutNameWithPath) &&
                    string.Compare(m_LastClosedView, m_LastUpdatedView, true) == 0 &&
                    string.Compare(m_LastUpdatedView, generatedLayoutNameWithPath, true) != 0)
                {
                    LayFileManager.instance.DeleteUnupdatedLayouts();
                    m_LastClosedView = string.Empty;
                    m_LastUpdatedView = string.Empty;
                }
                IsOpenViewSuccess = layoutManager.CreateLayout();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error...: Error generating layout." + Environment.NewLine + ex.StackTrace);
                IsOpenViewSuccess = false;
                throw;
            }
            return IsOpenViewSuccess;
        }

        /// <summary>
        /// Untyped counterpart of the typed UpdateView. It updates a gateway or TX status layout
        /// and then records it as the last updated view.
        /// </summary>
        private bool UpdateView(object layoutObject)
        {
            bool IsUpdateViewSuccess = false;
            try
            {
                ILayoutManager layoutManager = LayoutFactory.GetLayoutManager(layoutObject);
                if (layoutManager == null)
                    throw new LayoutException("Error...:Error getting layout manager");
                IsUpdateViewSuccess = layoutManager.UpdateLayout();
                m_LastUpdatedView = LayFileManager.instance.AddUpdatedLayout(layoutObject);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error...: Error generating layout." + Environment.NewLine + ex.StackTrace);
                IsUpdateViewSuccess = false;
                throw;
            }
            return IsUpdateViewSuccess;
        }


        /// <summary>
        /// Closes a message layout and then stores its caption path as the last closed view. The
        /// path is recorded only after CloseLayout returns, so a failed close leaves the previous
        /// value.
        /// </summary>
        private bool CloseView(object layoutObject, LayoutType layoutType)
        {
            bool IsCloseViewSuccess = false;
            try
            {
                ILayoutManager layoutManager = LayoutFactory.GetLayoutManager(layoutObject, layoutType);
                IsCloseViewSuccess = layoutManager.CloseLayout();
                m_LastClosedView = LayFileManager.instance.GetLayoutCaptionNameWithPath(layoutObject as IBnMessage, layoutType);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error...: Error closing layout." + Environment.NewLine + ex.StackTrace);
                throw;
            }
            return IsCloseViewSuccess;
        }

        /// <summary>
        /// Untyped close for gateway and TX status layouts. The last closed view is stored the same
        /// way as in the typed overload.
        /// </summary>
        private bool CloseView(object layoutObject)
        {
            bool IsCloseViewSuccess = false;
            try
            {
                ILayoutManager layoutManager = LayoutFactory.GetLayoutManager(layoutObject);
                IsCloseViewSuccess = layoutManager.CloseLayout();

                m_LastClosedView = LayFileManager.instance.GetLayoutCaptionNameWithPath(layoutObject);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error...: Error closing layout." + Environment.NewLine + ex.StackTrace);
                throw;
            }
            return IsCloseViewSuccess;
        }

        /// <summary>
        /// Passes the check to LayoutHelper; the public IsRXViewVisible and IsTXViewVisible methods
        /// wrap it so that failures become false.
        /// </summary>
        private bool IsMessageViewVisible(IBnMessage bnMessage, Direction direction)
        {
            return LayoutHelper.IsMessageViewVisible(bnMessage, direction);
        }

        #region IBnLayoutGenerator Members
        /// <summary>
        /// A null Item, or one that is not an IBnMessage, is ignored. Any failure in CloseView
        /// comes back as a LayoutException with a fixed text, after CloseView has already traced
        /// the original.
        /// </summary>
        void IBnLayoutGenerator.HideRXView(object Item)
        {
            if (Item == null)
                return;

            if (Item is IBnMessage)
            {
                try
                {
                    CloseView(Item, LayoutType.RXLayout);
                }
                catch
                {
                    throw new LayoutException("Error... : Error closing Layout");
                }
            }
        }
        /// <summary>
        /// Same as HideRXView, but for the TX layout of the message.
        /// </summary>
        void IBnLayoutGenerator.HideTXView(object Item)
        {
            if (Item == null)
                return;

            if (Item is IBnMessage)
            {
                try
                {
                    CloseView(Item, LayoutType.TXLayout);
                }
                catch
                {
                    throw new LayoutException("Error... : Error closing Layout");
                }
            }
        }

        /// <summary>
        /// Returns false for a null Item. The type check is left to LayoutFactory through the
        /// untyped CloseView, and any failure is raised as a LayoutException.
        /// </summary>
        bool IBnLayoutGenerator.HideView(object Item)
        {
            bool IsHideViewSuccess = false;
            if (Item == null)
                return IsHideViewSuccess;

            try
            {
                IsHideViewSuccess = CloseView(Item);
            }
            catch
            {
                IsHideViewSuccess = false;
                throw new LayoutException("Error... : Error closing Layout");
            }
            return IsHideViewSuccess;
        }

        /// <summary>
        /// The bool from OpenView is dropped. A failure that OpenView reports as false, such as a
        /// path that is too long, does not reach the caller. Exceptions pass through unchanged.
        /// </summary>
        void IBnLayoutGenerator.ShowRXView(object Item)
        {
            if (Item == null)
                throw new LayoutException("Error...:Invalid Message.");

            OpenView(Item, LayoutType.RXLayout);
            return;
        }


        void IBnLayoutGenerator.ShowTXView(object Item)
        {
            if (Item == null)
                throw new LayoutException("Error...:Invalid Message.");

            OpenView(Item, LayoutType.TXLayout);
            return;
        }


        /// <summary>
        /// The message layout ID is built first and then the lay file manager checks for a valid
        /// layout under that ID. Any exception, including one caused by a non-message Item that the
        /// as cast turns into null, gives false.
        /// </summary>
        bool IBnLayoutGenerator.IsTXViewAvailable(object Item)
        {
            bool IsViewAvailable = false;
            try
            {
                string txLayoutName = LayoutUniqueIDGenerator.instance.GetMessageLayoutID(Item as IBnMessage, Direction.TX, false);
                IsViewAvailable = LayFileManager.instance.IsValidLayExist(Item as IBnMessage, Direction.TX, txLayoutName);
            }
            catch
            {
            }
            return IsViewAvailable;
        }


        /// <summary>
        /// Any exception from the visibility check is swallowed and reported as not visible.
        /// </summary>
        bool IBnLayoutGenerator.IsTXViewVisible(object Item)
        {
            bool IsVisible = false;
            try
            {
                IsVisible = IsMessageViewVisible(Item as IBnMessage, Direction.TX);
            }
            catch
            {
            }
            return IsVisible;
        }


        /// <summary>
        /// RX counterpart of IsTXViewAvailable, with the same exception-to-false behaviour.
        /// </summary>
        bool IBnLayoutGenerator.IsRXViewAvailable(object Item)
        {
            bool IsViewAvailable = false;
            try
            {
                string rxLayoutName = LayoutUniqueIDGenerator.instance.GetMessageLayoutID(Item as IBnMessage, Direction.RX, false);
                IsViewAvailable = LayFileManager.instance.IsValidLayExist(Item as IBnMessage, Direction.RX, rxLayoutName);
            }
            catch
            {
            }
            return IsViewAvailable;
        }

        bool IBnLayoutGenerator.IsRXViewVisible(object Item)
        {
            bool IsVisible = false;
            try
            {
                IsVisible = IsMessageViewVisible(Item as IBnMessage, Direction.RX);
            }
            catch
            {
            }
            return IsVisible;
        }

        /// <summary>
        /// For a matrix, the name looked up is the TX status caption built from the matrix Name.
        /// For a gateway it is the gateway Name in lower case, for example "GW_Front" becomes
        /// "gw_front". Any other type, null, or an exception gives false.
        /// </summary>
        bool IBnLayoutGenerator.IsViewAvailable(object Item)
        {
            bool IsViewAvailable = false;
            try
            {
                string layoutName = string.Empty;
                if (Item is IBnCommunicationMatrix)
                {
                    layoutName = LayoutHelper.GetTXStatusLayoutCaptionName((Item as IBnCommunicationMatrix).Name);
                    IsViewAvailable = LayFileManager.instance.IsValidLayExist(Item as IBnCommunicationMatrix, layoutName);
                }
                else if (Item is IBnGateway)
                {
                    layoutName = (Item as IBnGateway).Name.ToLower();
                    IsViewAvailable = LayFileManager.instance.IsValidLayExist(Item as IBnGateway, layoutName);
                }
            }
            catch
            {
            }
            return IsViewAvailable;
        }

        /// <summary>
        /// Any exception from LayoutHelper.IsViewVisible is swallowed and reported as not visible.
        /// </summary>
        bool IBnLayoutGenerator.IsViewVisible(object Item)
        {
            bool IsVisible = false;
            try
            {
                IsVisible = LayoutHelper.IsViewVisible(Item);
            }
            catch
            {
            }
            return IsVisible;
        }

        /// <summary>
        /// Opens a gateway or TX status layout. A null Item raises LayoutException, and both catch
        /// blocks only rethrow what they catch.
        /// </summary>
        bool IBnLayoutGenerator.ShowView(object Item)
        {
            bool IsOpenViewSuccess = false;
            try
            {
                if (Item == null)
                    throw new LayoutException("Error...:Invalid Item.");

                IsOpenViewSuccess = OpenView(Item);
            }
            catch (LayoutException)
            {
                IsOpenViewSuccess = false;
                throw;
            }
            catch (Exception)
            {
                IsOpenViewSuccess = false;
                throw;
            }
            return IsOpenViewSuccess;
        }


        /// <summary>
        /// Hiding first sets m_LastClosedView to this layout, and UpdateView then sets
        /// m_LastUpdatedView. This matched pair is what OpenView later compares. If the hide
        /// throws, no update is made.
        /// </summary>
        void IBnLayoutGenerator.UpdateRXView(object Item)
        {
            if (Item == null)
                throw new LayoutException("Error...:Invalid Item.");

            (this as IBnLayoutGenerator).HideRXView(Item);
            UpdateView(Item, LayoutType.RXLayout);
        }


        /// <summary>
        /// Same sequence as UpdateRXView for the TX layout.
        /// </summary>
        void IBnLayoutGenerator.UpdateTXView(object Item)
        {
            if (Item == null)
                throw new LayoutException("Error...:Invalid Item.");

            (this as IBnLayoutGenerator).HideTXView(Item);
            UpdateView(Item, LayoutType.TXLayout);
        }

        /// <summary>
        /// Hides and then updates a gateway or TX status layout. Only the result of the update is
        /// returned; the result of the hide is ignored.
        /// </summary>
        bool IBnLayoutGenerator.UpdateView(object Item)
        {
            if (Item == null)
                throw new LayoutException("Error...:Invalid Item.");
            (this as IBnLayoutGenerator).HideView(Item);
            return UpdateView(Item);
        }

        /// <summary>
        /// Reduces the configuration path to its file name without the last extension. For example
        /// "MyBus.v2.cfg" becomes "MyBus.v2", and a name without a dot is used as is. The layouts
        /// are copied under that name.
        /// </summary>
        void IControlDeskLayoutGenerator.SaveExistingLayouts(string BusConfigurationName)
        {
            BusConfigurationName = System.IO.Path.GetFileName(BusConfigurationName);
            int extensionIndex = BusConfigurationName.LastIndexOf(".");
            if (extensionIndex >= 0)
                BusConfigurationName = BusConfigurationName.Substring(0, extensionIndex);
            LayFileManager.instance.CopyExistingLayoutsToDirectory(BusConfigurationName);
        }

        /// <summary>
        /// Unlike SaveExistingLayouts, the name is passed on exactly as given, without removing a
        /// directory or extension.
        /// </summary>
        void IControlDeskLayoutGenerator.LoadLayoutsForConfig(string BusConfigurationName)
        {
            LayFileManager.instance.DuplicateSavedLayoutsForConfig(BusConfigurationName);
        }

        /// <summary>
        /// For setting the Error Handler from outside
        /// </summary>
        void IControlDeskLayoutGenerator.SetErrorHandler(IBnErrorHandler ErrorHandler)
        {
            // Only the first handler set is kept; later calls do nothing while a handler is
            // already present.
            if (BusNavigatorErrorHandlerCD.Errorhandler == null)
            {
                BusNavigatorErrorHandlerCD.Errorhandler = ErrorHandler;
            }
        }
        #endregion

        #region Public members
        /// <summary>
        /// Initialize ControlDesk LayoutGenerator from BN Side
        /// </summary>
        /// <param name="swapApplicationPtr">SWAP Application</param>
        /// <param name="valueAccess">Value Access</param>
        public bool InitLayoutGenerator(object swapApplicationPtr, object valueAccess)
        {
            // Never throws. Any exception from Init is written to the trace output and reported as
            // false.
            bool IsInitSuccess = false;

            try
            {
                IsInitSuccess = Init(swapApplicationPtr, valueAccess);
            }
            catch (LayoutException exp)
            {
                IsInitSuccess = false;
                Trace.WriteLine(exp.Message + "Stack Trace:" + exp.StackTrace);
            }
            catch (Exception exp)
            {
                IsInitSuccess = false;
                Trace.WriteLine(exp.Message + "Stack Trace:" + exp.StackTrace);
            }
            return IsInitSuccess;
        }

        /// <summary>
        /// Get or Set TX Layout Name Macro
        /// </summary>

        public string TXNameMacro
        {
            // The macro is checked and passed to LayoutHelper before it is stored. A null or empty
            // value throws LayoutException and leaves both the field and the helper as they were.
            set
            {
                SetTXLayoutNameMacro(value);
                m_TXMacroName = value;
            }
            get
            {
                return m_TXMacroName;
            }
        }
        /// <summary>
        /// Get or Set RX Layout Name Macro
        /// </summary>
        public string RXNameMacro
        {
            // Same order as TXNameMacro: validate and pass on to LayoutHelper first, then store.
            set
            {
                SetRXLayoutNameMacro(value);
                m_RXMacroName = value;
            }
            get
            {
                return m_RXMacroName;
            }
        }

        /// <summary>
        /// Rejects null or empty names with LayoutException; otherwise stores the macro in
        /// LayoutHelper.
        /// </summary>
        private void SetRXLayoutNameMacro(string rxMacroName)
        {
            if (string.IsNullOrEmpty(rxMacroName))
                throw new LayoutException("Error...: Invalid RX Layout Name Macro.");

            LayoutHelper.RXLayoutNameMacro = rxMacroName;
        }

        /// <summary>
        /// TX counterpart of SetRXLayoutNameMacro.
        /// </summary>
        private void SetTXLayoutNameMacro(string txMacroName)
        {
            if (string.IsNullOrEmpty(txMacroName))
                throw new LayoutException("Error...: Invalid TX Layout Name Macro.");

            LayoutHelper.TXLayoutNameMacro = txMacroName;
        }

        /// <summary>
        /// The as cast turns an object of any other type into null, and that null is passed on to
        /// SetLayoutSupportDetails. Returns true once that call returns, and turns any exception
        /// into a LayoutException.
        /// </summary>
        private bool Init(object swapApplicationPtr, object valueAccess)
        {
            bool IsInitSuccess = false;
            try
            {
                dSPACE.Swamp._Application swapApplication = swapApplicationPtr as dSPACE.Swamp._Application;

                LayoutSupportDetails.instance.SetLayoutSupportDetails(swapApplication, valueAccess);

                IsInitSuccess = true;
            }
            catch
            {
                IsInitSuccess = false;
                throw new LayoutException("Error...: Error initializing Layout Generator.");
            }
            return IsInitSuccess;
        }

        /// <summary>
        /// Get or Set SDFFilePath
        /// </summary>
        public string SDFFilePath
        {
            // Order matters: the field is set first, then LayoutHelper gets the path, and then the
            // lay file manager is started from it. A null or empty value throws before any of
            // these steps.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    m_SDFFilePath = value;
                    LayoutHelper.SetSDFFilePath(value);
                    SetLayFileManager(value);
                }
                else
                    throw new LayoutException("Error...: SDF File Not Found.");
            }
            get
            {
                return m_SDFFilePath;
            }
        }

        /// <summary>
        /// Starts the lay file manager through LayoutHelper for the given SDF path; Dispose tears
        /// it down again through ClearResources.
        /// </summary>
        private void SetLayFileManager(string value)
        {
            LayoutHelper.InitLayFileManager(value);
        }

        #endregion

        #region IDisposable Members
        /// <summary>
        /// Clears the lay file manager, the support details and the ID generator. All three are
        /// reached through their types, so the data is cleared for every user of them in the
        /// process.
        /// </summary>
        public void Dispose()
        {
            ClearResources();
        }

        private void ClearResources()
        {
            //Clean the resources
            LayoutHelper.DisposeLayFileManager();
            LayoutSupportDetails.instance.ClearData();
            LayoutUniqueIDGenerator.instance.Clear();
        }
        #endregion
    }
}
