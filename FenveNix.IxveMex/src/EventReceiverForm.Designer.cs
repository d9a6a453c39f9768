namespace FenveNix.IxveMex
{
    partial class EventReceiverForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.CheckIxveMexTimer = new System.Windows.Forms.Timer(this.components);
            this.SendReceivedDatatimer = new System.Windows.Forms.Timer(this.components);
            this.ReadNewDataDelayTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // CheckIxveMexTimer
            // 
            this.CheckIxveMexTimer.Interval = 1000;
            this.CheckIxveMexTimer.Tick += new System.EventHandler(this.CheckIxveMexTimer_Tick);
            // 
            // SendReceivedDatatimer
            // 
            this.SendReceivedDatatimer.Enabled = true;
            this.SendReceivedDatatimer.Tick += new System.EventHandler(this.SendReceivedDatatimer_Tick);
            // 
            // ReadNewDataDelayTimer
            // 
            this.ReadNewDataDelayTimer.Interval = 20;
            this.ReadNewDataDelayTimer.Tick += new System.EventHandler(this.ReadNewDataDelayTimer_Tick);
            // 
            // EventReceiverForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(116, 83);
            this.Name = "EventReceiverForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "EventReceiverForm";
            this.Load += new System.EventHandler(this.EventReceiverForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Timer CheckIxveMexTimer;
        private System.Windows.Forms.Timer SendReceivedDatatimer;
        private System.Windows.Forms.Timer ReadNewDataDelayTimer;
    }
}
