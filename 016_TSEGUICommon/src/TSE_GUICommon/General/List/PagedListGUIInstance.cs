/*
 * A PagedListVM of plain objects, built with indexes 0 and 0, whose InitViewModel loads nothing
 * itself.
 */
using System;

namespace TSE_GUICommon.General.List
{
    public class PagedListGUIInstance : PagedListVM<Object>
    {
        #region Constructor

        public PagedListGUIInstance() : base(0, 0)
        {
        }

        #endregion

        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
        }
    }
}
