/*
 * Contract for creating, closing and rebuilding a layout, with each call returning a success flag.
 */
namespace ControlDesk.BusNavigatorInterfacesCD
{
    internal interface ILayoutManager
    {
        bool CreateLayout();
        bool CloseLayout();
        bool UpdateLayout();
    }
}
