/*
 * Plays a looping animation by cutting 45-pixel square frames from a sprite bitmap, one frame per
 * tick of a 50 ms forms timer. Start and Stop can be called from any thread, and both route the
 * visibility change through SetVisible on the control's own thread. Start starts the timer, and
 * Stop halts it before hiding the control. The control fills its parent and starts hidden with the
 * timer stopped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelveTro.Common.AsyncGrid
{
    public class AsyncProgress : UserControl
    {
        private int xPosition = 0;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbMotion;
        private System.Windows.Forms.Timer tmrTick;

        public AsyncProgress()
        {
            InitializeComponent();

            Dock = DockStyle.Fill;
            Visible = false;
            tmrTick.Stop();
        }

        private void tmrTick_Tick(object sender, EventArgs e)
        {
            // The offset steps through 0, 45, and so on up to 495, then wraps, which gives 12
            // frames; at 50 ms per tick one full cycle takes 600 ms.
            xPosition = xPosition + 45;
            if (xPosition >= 540)
                xPosition = 0;

            if (lbMotion.Image != null)
            {
                // The previous frame is disposed before it is replaced, so each tick frees the
                // bitmap that the tick before it created.
                lbMotion.Image.Dispose();
                lbMotion.Image = null;
            }

            using (var loader = BelveTro.Common.Properties.Resources.loader)
                lbMotion.Image = loader.Clone(new Rectangle(xPosition, 0, 45, 45), loader.PixelFormat);
        }

        public void Start()
        {
            // Visibility is changed, and the timer started, on the control's own thread when called
            // from another thread.
            if (InvokeRequired)
            {
                Invoke(new UpdateVisibleCallback(SetVisible), new object[] { true });
            }
            else
                SetVisible(true);
        }

        public void Stop()
        {
            tmrTick.Stop();

            if (InvokeRequired)
            {
                Invoke(new UpdateVisibleCallback(SetVisible), new object[] { false });
            }
            else
                SetVisible(false);
        }

        public delegate void UpdateVisibleCallback(bool visible);

        private void SetVisible(bool visible)
        {
            if (visible)
                tmrTick.Start();
            Visible = visible;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbMotion = new System.Windows.Forms.Label();
            this.tmrTick = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lbMotion
            // 
            this.lbMotion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMotion.Location = new System.Drawing.Point(0, 0);
            this.lbMotion.Name = "lbMotion";
            this.lbMotion.Size = new System.Drawing.Size(278, 213);
            this.lbMotion.TabIndex = 0;
            // 
            // tmrTick
            // 
            this.tmrTick.Interval = 50;
            this.tmrTick.Tick += new System.EventHandler(this.tmrTick_Tick);
            // 
            // AsyncProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lbMotion);
            this.DoubleBuffered = true;
            this.Name = "AsyncProgress";
            this.Size = new System.Drawing.Size(278, 213);
            this.ResumeLayout(false);
        }
    }
}
