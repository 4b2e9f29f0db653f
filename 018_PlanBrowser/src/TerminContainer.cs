/*
 * Shows the plan's termini for its active cjenik as a single column of TerminCtl rows and keeps
 * track of which row is selected. SetPlan builds the rows, and mouse clicks, MoveSelectionUp,
 * MoveSelectionDown and SetActiveTermin change the selection and raise OnTerminSelected. Each
 * selection change calls EnsureVisible, which sets a target scroll offset on an AcceleratedMover
 * and starts a 15 ms timer. On every tick the rows are restacked at the mover's current position
 * until Move reports it is done. _selectedTermin is an index into Controls, which holds only the
 * rows.
 */
using PlanEmitiranja.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BelveTro.Common;
using NLog;

namespace PlanBrowser
{
    public class TerminContainer : UserControl
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Raised with the termin of the row that has just become selected.
        /// </summary>
        public delegate void TerminSelected(TerminDto Termin);
        public event TerminSelected OnTerminSelected;

        private PlanEmitiranjaModel _planModel;
        internal List<int> StavkeOnPlaylist;
        /// <summary>
        /// Index into Controls, not a TerminID. SetPlan resets it to 0 even when no rows are
        /// created.
        /// </summary>
        private int _selectedTermin = 0;
        /// <summary>
        /// Row height captured by EnsureVisible and used as the row spacing in OffsetControls; it
        /// is 0 until EnsureVisible has run once.
        /// </summary>
        private int _height;
        private System.ComponentModel.IContainer components;
        private AcceleratedMover acceleratedMover1;
        private System.Windows.Forms.Timer timer;

        public TerminContainer()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }


        public void SetPlan(PlanEmitiranjaModel planModel)
        {
            Log.Info("SetPlan called for CompanyID: {0}", (planModel != null && planModel.Plan != null) ? planModel.Plan.CompanyID : -1);
            
            try
            {
                _planModel = planModel;
                _selectedTermin = 0;
                // Cleared before the termin check, so a plan without termini leaves the container
                // empty.
                Controls.Clear();
                Log.Debug("SetPlan - Controls cleared, starting data processing");

                int y = 0;
                int companyId = planModel != null && planModel.Plan != null ? planModel.Plan.CompanyID : -1;
                // Only a positive CompanyID is queried; a missing model or plan yields -1 and an
                // empty list.
                var termini = planModel != null && companyId > 0 ? planModel.GetTerminiForActiveCjenik(companyId) : new List<TerminDto>();
                if (termini.Count == 0)
                {
                    Log.Warn("SetPlan - No termini available for CompanyID: {0}", companyId);
                    return;
                }
                Log.Debug("SetPlan - Building TerminCtl list, count={0}", termini.Count);
                int processedCount = 0;
                foreach (TerminDto t in termini)
                {
                    Log.Debug("SetPlan - Creating control for Termin ID: {0}, Name: {1}", t.TerminID, t.Naziv);
                    TerminCtl ctl = new TerminCtl();
                    ctl.Termin = t;
                    ctl.NazivTermina = t.Naziv;
                    // Each row's counts, block number and duration come straight from the model
                    // for its TerminID.
                    ctl.UkupnoSpotova = planModel.GetStavkePlanaForTermin(t.TerminID).Count;
                    ctl.OdradjenihSpotova = planModel.GetOdradjenihSpotovaZaTermin(t.TerminID);
                    ctl.Blokova = planModel.GetIsplaniranihBlokovaZaTermin(t.TerminID);
                    ctl.TrajanjeMsec = planModel.GetTrajanjeStavkiZaTermin(t.TerminID);
                    ctl.Size = new Size(200, 58);
                    ctl.Location = new Point(0, y);
                    // Rows are stacked with no gap, so with 58-pixel rows the third row starts at
                    // y = 116.
                    y += ctl.Size.Height;
                    ctl.MouseClick += terminControl_MouseClick;
                    Controls.Add(ctl);
                    processedCount++;
                    
                    if (processedCount % 10 == 0) // Log progress every 10 items
                    {
                        Log.Debug("SetPlan - Progress: {0}/{1} controls created", processedCount, termini.Count);
                    }
                }
                
                Log.Info("SetPlan completed successfully, created {0} TerminCtl controls", processedCount);
            }
            catch (Exception ex)
            {
                // Rows added before the failure stay in Controls.
                int companyId = planModel != null && planModel.Plan != null ? planModel.Plan.CompanyID : -1;
                Log.Error(ex, "SetPlan - Error processing plan model for CompanyID: {0}", companyId);
            }
        }

        private void terminControl_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                TerminCtl cc = (TerminCtl)sender;
                Log.Debug("terminControl_MouseClick - Clicked on Termin ID: {0}, Name: {1}", cc.Termin.TerminID, cc.Termin.Naziv);
                
                EnsureVisible((Control)sender);
                Log.Debug("terminControl_MouseClick - EnsureVisible completed");
                
                int previouslySelected = _selectedTermin;
                ((TerminCtl)Controls[_selectedTermin]).Selected = false;
                _selectedTermin = Controls.IndexOf((Control)sender);
                ((TerminCtl)Controls[_selectedTermin]).Selected = true;
                Log.Debug("terminControl_MouseClick - Selection changed from index {0} to {1}", previouslySelected, _selectedTermin);

                SignalSelectedTermin(cc.Termin);
                Log.Debug("terminControl_MouseClick - Event signaled for Termin ID: {0}", cc.Termin.TerminID);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "terminControl_MouseClick - Error processing mouse click event");
            }
        }

        private void SignalSelectedTermin(TerminDto termin)
        {
            if (OnTerminSelected != null)
            {
                OnTerminSelected(termin);
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when there are no rows, since index 0 does not exist.
        /// </summary>
        internal TerminDto SelectedTermin
        {
            get
            {
                return ((TerminCtl)Controls[_selectedTermin]).Termin;
            }
        }

        /// <summary>
        /// Every row whose termin contains CurrentTime is selected and signalled, and all others
        /// are cleared. If several match, the last one keeps the index; if none match, the index
        /// stays where it was.
        /// </summary>
        public void SetActiveTermin(DateTime CurrentTime)
        {
            foreach (Control c in Controls)
            {
                if (c is TerminCtl)
                {
                    if (((TerminCtl)c).Termin.IsTimeInside(CurrentTime))
                    {
                        ((TerminCtl)c).Selected = true;
                        _selectedTermin = Controls.IndexOf(c);
                        EnsureVisible(c);
                        SignalSelectedTermin(((TerminCtl)c).Termin);
                    }
                    else
                    {
                        ((TerminCtl)c).Selected = false;
                    }
                }
            }
        }

        public void MoveSelectionDown()
        {
            if (Controls.Count == 0) return;

            ((TerminCtl)Controls[_selectedTermin]).Selected = false;
            // Wraps at the end: with 5 rows, index 4 moves to 0.
            _selectedTermin++;
            if (_selectedTermin >= Controls.Count)
            {
                _selectedTermin = 0;
            }
            ((TerminCtl)Controls[_selectedTermin]).Selected = true;
            EnsureVisible(Controls[_selectedTermin]);

            SignalSelectedTermin(((TerminCtl)Controls[_selectedTermin]).Termin);
        }

        public void MoveSelectionUp()
        {
            if (Controls.Count == 0) return;

            ((TerminCtl)Controls[_selectedTermin]).Selected = false;
            // Wraps at the start: index 0 moves to Controls.Count - 1.
            _selectedTermin--;
            if (_selectedTermin < 0)
            {
                _selectedTermin = Controls.Count - 1;
            }
            ((TerminCtl)Controls[_selectedTermin]).Selected = true;
            EnsureVisible(Controls[_selectedTermin]);

            SignalSelectedTermin(((TerminCtl)Controls[_selectedTermin]).Termin);
        }

        /// <summary>
        /// Aims to show the chosen row one row below the top, then caps the offset so the last row
        /// stays at the bottom. With 58-pixel rows, 10 rows and Height 400, row 5 gives 290 - 58 =
        /// 232, capped at 580 - 400 = 180.
        /// </summary>
        private void EnsureVisible(Control ControlToShow)
        {
            int y = ControlToShow.Height * Controls.IndexOf(ControlToShow);
            y = y - ControlToShow.Height;
            if (y < 0) y = 0;
            if (y > Controls.Count * ControlToShow.Height - Height)
                y = Controls.Count * ControlToShow.Height - Height;
            _height = ControlToShow.Height;
            acceleratedMover1.TargetPosition = y;
            // The timer drives the scroll animation; timer_Tick stops it once the mover arrives.
            timer.Start();
        }

        /// <summary>
        /// Restacks every row at multiples of _height, shifted up by Offset, in the order the rows
        /// appear in Controls.
        /// </summary>
        private void OffsetControls(int Offset)
        {
            int y = 0;
            foreach (Control c in Controls)
            {
                if (c is TerminCtl)
                {
                    c.Top = y - Offset;
                    y += _height;
                }
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                int currentPosition = acceleratedMover1.CurrentPosition;
                Log.Debug("timer_Tick - Current position: {0}, Target: {1}", currentPosition, acceleratedMover1.TargetPosition);
                
                OffsetControls(currentPosition);
                // Positions are applied before Move, so each tick shows the position reached by
                // the previous step.
                if (!acceleratedMover1.Move())
                {
                    Log.Debug("timer_Tick - Animation completed, stopping timer");
                    timer.Stop();
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "timer_Tick - Error in timer processing");
                // Stopped on error so the same failure is not logged every 15 ms.
                timer.Stop();
            }
        }

        //desto se u Player-u zavrsio spot
        internal void Played(int TerminID)
        {
            foreach (Control c in Controls)
            {
                if (c is TerminCtl)
                {
                    if(((TerminCtl)c).Termin.TerminID == TerminID)
                    {
                        ((TerminCtl)c).OdradjenihSpotova++;
                        ((TerminCtl)c).Invoke(new SimpleDelegate(Refresh));
                        break;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The mover and the timer were created with this container, so disposing it also
                // disposes them.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.acceleratedMover1 = new AcceleratedMover(this.components);
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // acceleratedMover1
            // 
            this.acceleratedMover1.CurrentPosition = 0;
            this.acceleratedMover1.TargetPosition = 0;
            // 
            // timer
            // 
            this.timer.Interval = 15;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // TerminContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TerminContainer";
            this.Size = new System.Drawing.Size(238, 400);
            this.ResumeLayout(false);
        }
    }
}
