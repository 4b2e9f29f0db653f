/*
 * Bare control whose static constructor makes WPF look up a default theme style keyed to this
 * type.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelveTroControlsWpf
{
    public class CustomControl1 : Control
    {
        static CustomControl1()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomControl1), new FrameworkPropertyMetadata(typeof(CustomControl1)));
        }
    }
}
