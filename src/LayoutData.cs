/*
 * Holds one shared string-to-int map, which is null until something assigns it.
 */
using System;
using System.Collections.Generic;
using dSPACE.InstrumentationAutomation;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    internal static class LayoutData
    {
        internal static Dictionary<String, int> m_LayoutTypeOrder;
    }
}
