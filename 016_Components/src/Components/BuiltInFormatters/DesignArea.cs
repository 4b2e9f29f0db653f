/*
 * A designer-built form holding a styled sample button and a Tracker whose bitmaps come from the
 * form's resources. TrackerFormatter copies tracker1's bitmaps and margins from the instance that
 * Utils.DesignArea creates, which is why tracker1 is public.
 */
namespace BelveTro.ControlPanel.Components.BuiltInFormatters
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class DesignArea : System.Windows.Forms.Form
	{
		private Infragistics.Win.Misc.UltraButton ultraButton1;

		public BelveTro.UI.TrackerControl.Tracker tracker1;
		private System.ComponentModel.Container components = null;

		public DesignArea()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose call, not on
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DesignArea));
			this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
			this.tracker1 = new BelveTro.UI.TrackerControl.Tracker();
			this.SuspendLayout();
			// 
			// ultraButton1
			// 
			appearance1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(65)), ((System.Byte)(88)), ((System.Byte)(131)));
			appearance1.BackColor2 = System.Drawing.Color.FromArgb(((System.Byte)(65)), ((System.Byte)(88)), ((System.Byte)(100)));
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
			appearance1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.ultraButton1.Appearance = appearance1;
			this.ultraButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonStateful;
			this.ultraButton1.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.ultraButton1.HotTracking = true;
			this.ultraButton1.Location = new System.Drawing.Point(52, 56);
			this.ultraButton1.Name = "ultraButton1";
			this.ultraButton1.ShowFocusRect = false;
			this.ultraButton1.Size = new System.Drawing.Size(120, 28);
			this.ultraButton1.SupportThemes = false;
			this.ultraButton1.TabIndex = 0;
			this.ultraButton1.Text = "ultraButton1";
			// 
			// tracker1
			// 
			this.tracker1.CenterBitmap = ((System.Drawing.Bitmap)(resources.GetObject("tracker1.CenterBitmap")));
			this.tracker1.LeftBitmap = ((System.Drawing.Bitmap)(resources.GetObject("tracker1.LeftBitmap")));
			this.tracker1.LeftMargin = 15;
			this.tracker1.Location = new System.Drawing.Point(60, 172);
			this.tracker1.MaximumValue = 100;
			this.tracker1.MinimumValue = 0;
			this.tracker1.Name = "tracker1";
			this.tracker1.RightBitmap = ((System.Drawing.Bitmap)(resources.GetObject("tracker1.RightBitmap")));
			this.tracker1.RightMargin = 15;
			this.tracker1.Size = new System.Drawing.Size(448, 27);
			this.tracker1.Step = 5;
			this.tracker1.TabIndex = 0;
			this.tracker1.TrackerBitmap = ((System.Drawing.Bitmap)(resources.GetObject("tracker1.TrackerBitmap")));
			this.tracker1.Value = 20;
			// 
			// DesignArea
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(65)), ((System.Byte)(88)), ((System.Byte)(131)));
			this.ClientSize = new System.Drawing.Size(692, 522);
			this.Controls.Add(this.tracker1);
			this.Controls.Add(this.ultraButton1);
			this.Font = new System.Drawing.Font("Myriad Web", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.Name = "DesignArea";
			this.Text = "frmDesignArea";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
