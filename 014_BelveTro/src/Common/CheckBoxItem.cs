/*
 * Pairs a display text with a typed value and a checked flag. When the owner is a CheckedListBox,
 * the item keeps that flag in step with the list by listening to the list's ItemCheck event.
 */
using System;
using System.Windows.Forms;

namespace BelveTro.Common
{
    public class CheckBoxItem<T>
    {
        private string _text = "";
        private T _value;
        private bool _checked;
        private Control _owner;

        public CheckBoxItem(string text, T value, bool checkState, Control owner)
        {
            _text = text;
            _value = value;
            _checked = checkState;
            _owner = owner;
            SetOwner();
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public T Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; }
        }

        private object _tag = false;

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }


        private void SetOwner()
        {
            if (_owner != null)
            {
                CheckedListBox cl = _owner as CheckedListBox;
                if (cl != null)
                {
                    // Every item subscribes, so each check event reaches all items in the list,
                    // and the owner's event keeps every item referenced.
                    cl.ItemCheck += cl_ItemCheck;
                }
            }
        }

        void cl_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The reference comparison picks out the one item at the changed index; an
            // Indeterminate new value counts as unchecked.
            if ((_owner as CheckedListBox).Items[e.Index] == this)
            {
                Checked = (e.NewValue == CheckState.Checked);
            }
        }
    }
}
