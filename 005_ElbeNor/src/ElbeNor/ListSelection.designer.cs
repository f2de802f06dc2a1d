using Foundation;

namespace ElbeNor
{
    partial class ListSelection
    {
        [Outlet]
        AppKit.NSScrollView _itemList { get; set; }

        [Outlet]
        AppKit.NSArrayController _listArrayControler { get; set; }

        [Action("CancelPressed:")]
        partial void CancelPressed(Foundation.NSObject sender);

        [Action("OKPressed:")]
        partial void OKPressed(Foundation.NSObject sender);

        void ReleaseDesignerOutlets()
        {
            if (_listArrayControler != null)
            {
                _listArrayControler.Dispose();
                _listArrayControler = null;
            }

            if (_itemList != null)
            {
                _itemList.Dispose();
                _itemList = null;
            }
        }
    }
}
