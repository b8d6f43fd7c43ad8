/*
 * Creates ControlDesk selection box instruments on a layout and connects each box's Value to its
 * WriteData through System:Poll. It fills the box's items from parallel lists of texts and values.
 * GetSelectionBoxInstrument places the box at LayoutHelper's current position.
 * GetGWSelectionBoxInstrument takes a position from the caller and also activates each item, sets
 * the bevels and sets the read-only flag. Both methods keep the result in one static field, so
 * each call replaces the box held there.
 */
using System;
using System.Collections.Generic;
using dSPACE.InstrumentationAutomation;
using SelectionBoxLib;
using System.Collections;
using System.Globalization;


namespace ControlDesk.BusNavigatorInterfacesCD
{
    class SelectionBoxInstrument
    {
        static SelectionBoxLib.SelectionBox m_SelectionBox;

        internal static SelectionBoxLib.SelectionBox GetSelectionBoxInstrument(dSPACE.InstrumentationAutomation.Layout layout, string trcPath, Instruments.InstrumentRow instDetails, string instID, ArrayList instMessages, ArrayList instValues)
        {
            string strInstrumentName = string.Empty;
                      
                // The instrument name is "SelectionBox" plus instID. For example, instID "7" gives
                // "SelectionBox7" and the endpoints "SelectionBox7:Value" and
                // "SelectionBox7:WriteData". The name that Add returns is used for the lookup
                // below.
                strInstrumentName = layout.Instruments.Add("Virtual Instruments:SelectionBox", "SelectionBox" + instID, LayoutHelper.InstPositionH, LayoutHelper.InstPositionV, instDetails.Width, instDetails.Height);

                LayoutSupportDetails.instance.DsiConnectionController.AddConnection
                    (LayoutHelper.SDFFilePath, trcPath, layout.Name, "SelectionBox" + instID + ":Value",
                     "", "System:Poll", layout.Name, "SelectionBox" + instID + ":WriteData", "");
                
                m_SelectionBox = (SelectionBoxLib.SelectionBox)layout.Instruments.Item(strInstrumentName);
                // Removes the first caption, zeroes the border size and starts at value 0 before
                // any items exist.
                m_SelectionBox.Captions.Remove(0);
                m_SelectionBox.OpElt.Borders.Item(BorderTypeConstants.bdNone).Size = 0;
                m_SelectionBox.Value = 0;

                // The item count comes from instValues, so instMessages needs at least as many
                // entries or indexing throws ArgumentOutOfRangeException. Each text must also be a
                // string for the cast.
                int iItemCount = instValues.Count;
                for (int iItemsIterator = 0; iItemsIterator < iItemCount; iItemsIterator++)
                {
                    m_SelectionBox.Items.Add();
                    m_SelectionBox.Items.Item(iItemsIterator).Text = (string)instMessages[iItemsIterator];
                    // The invariant culture makes "2.5" convert to 2.5 whatever the machine's
                    // locale is.
                    m_SelectionBox.Items.Item(iItemsIterator).Value = Convert.ToDouble(instValues[iItemsIterator], CultureInfo.InvariantCulture);
                }

            return m_SelectionBox;
        }

        /// <summary>
        /// Adds a selection box at a custom position of the GW layout.
        /// </summary>
        internal static SelectionBoxLib.SelectionBox GetGWSelectionBoxInstrument(dSPACE.InstrumentationAutomation.Layout layout, string trcPath, GWInstruments.GWInstrumentRow instDetails, string instID, ArrayList instMessages, ArrayList instValues, bool enableStatus, short custPosH, short custPosV)
        {
            string strInstrumentName = string.Empty;
            {
                strInstrumentName = layout.Instruments.Add("Virtual Instruments:SelectionBox", "SelectionBox" + instID, custPosH, custPosV, instDetails.Width, instDetails.Height);

                LayoutSupportDetails.instance.DsiConnectionController.AddConnection
                    (LayoutHelper.SDFFilePath, trcPath, layout.Name, "SelectionBox" + instID + ":Value",
                     "", "System:Poll", layout.Name, "SelectionBox" + instID + ":WriteData", "");

                m_SelectionBox = (SelectionBoxLib.SelectionBox)layout.Instruments.Item(strInstrumentName);
                m_SelectionBox.Captions.Remove(0);
                m_SelectionBox.OpElt.Borders.Item(BorderTypeConstants.bdNone).Size = 0;
                m_SelectionBox.Value = 0;

                int iItemCount = instValues.Count;
                for (int iItemsIterator = 0; iItemsIterator < iItemCount; iItemsIterator++)
                {
                    m_SelectionBox.Items.Add();
                    // Convert.ToString accepts entries that are not strings, unlike the cast in
                    // the method above.
                    m_SelectionBox.Items.Item(iItemsIterator).Text = Convert.ToString(instMessages[iItemsIterator], NumberFormatInfo.InvariantInfo);
                    m_SelectionBox.Items.Item(iItemsIterator).Value = Convert.ToDouble(instValues[iItemsIterator], CultureInfo.InvariantCulture);
                    m_SelectionBox.Items.Item(iItemsIterator).Activate();
                }

                m_SelectionBox.Border.BevelInnerStyle = BevelStyleConstants.bevelLowered;
                m_SelectionBox.Border.BevelOuterStyle = BevelStyleConstants.bevelLowered;
                // enableStatus is written to ReadOnly as it is, so true makes the box read-only.
                m_SelectionBox.ReadOnly = enableStatus;

            }
            return m_SelectionBox;
        }
    }
}
