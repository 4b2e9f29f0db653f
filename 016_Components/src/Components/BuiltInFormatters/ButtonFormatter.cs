/*
 * Styles an Infragistics UltraButton registered for the ControlPanel theme under the CommandButton
 * format type. It applies a new diagonal two-tone blue gradient with pale yellow text, a 10-point
 * Myriad Web font, the stateful button style and hot tracking.
 */
namespace BelveTro.ControlPanel.Components.BuiltInFormatters
{
	using Infragistics.Win.Misc;
	using FormatterInterfaces;

	[FormatterPlugin("ControlPanel", "CommandButton", typeof(UltraButton))]
	public class ButtonFormatter : IControlFormatter
	{
		public ButtonFormatter()
		{
		}

		#region IControlFormatter Members

		public void FormatControl(object ControlToFormat, string Theme, string FormatType)
		{
			UltraButton btn;
			Infragistics.Win.Appearance btnAppearance;

			// The control must be an UltraButton, because the as-cast gives null otherwise and the
			// first property set then throws. Theme and FormatType are not read at all.
			btn = ControlToFormat as UltraButton;

			// A new Appearance is built on each call, so every button gets its own object instead
			// of a shared one.
			btnAppearance = new Infragistics.Win.Appearance();
			btnAppearance.BackColor = System.Drawing.Color.FromArgb(65, 88, 131);
			btnAppearance.BackColor2 = System.Drawing.Color.FromArgb(65, 88, 100);
			btnAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
			btnAppearance.ForeColor = System.Drawing.Color.FromArgb(255, 255, 192);		

			btn.SupportThemes = true;
			btn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonStateful;
			btn.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			btn.HotTracking = true;
			btn.ShowFocusRect = false;
			btn.Appearance = btnAppearance;
		}

		#endregion

	}
}
