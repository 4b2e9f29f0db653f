/*
 * Styles an UltraCombo registered for the ControlPanel theme under the SimpleCombo format type. It
 * sets a white appearance on the control, its dropdown layout and its cells, removes cell and row
 * borders and row selectors, auto-fits columns and allows only list selection.
 */
namespace BelveTro.ControlPanel.Components.BuiltInFormatters
{
	using Infragistics.Win.UltraWinGrid;
	using FormatterInterfaces;

	
	[FormatterPlugin("ControlPanel", "SimpleCombo", typeof(UltraCombo))]
	public class ComboFormatter : IControlFormatter
	{
		public ComboFormatter()
		{}

		#region IControlFormatter Members

		public void FormatControl(object ControlToFormat, string Theme, string FormatType)
		{

			(ControlToFormat as UltraCombo).Appearance = Utils.WhiteAppearance;
			UltraCombo comboBox;

			comboBox = ControlToFormat as UltraCombo;

			// The control, the layout and the cells all get the same cached Utils.WhiteAppearance
			// instance, so a change to that object shows on every control formatted with it.
			comboBox.DisplayLayout.Appearance = Utils.WhiteAppearance;
			comboBox.DisplayLayout.AutoFitColumns = true;
			comboBox.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			comboBox.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			comboBox.DisplayLayout.Override.CellAppearance = Utils.WhiteAppearance;
			
			comboBox.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			// DropDownList limits input to picking existing rows, so free text cannot be typed.
			comboBox.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			comboBox.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			comboBox.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
		}

		#endregion
	}
}
