/*
 * Carries the item whose button was clicked in the categories grid.
 */
using System;

namespace CalneRaNet.Controls
{
    class CategoriesCtrlEventArgs : EventArgs
    {
        public CategoriesCtrlItem Item { get; set; }
    }
}
