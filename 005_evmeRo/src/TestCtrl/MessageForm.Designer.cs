using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using evmeRo;

namespace TestCtrl
{
    public enum ICON
    {
        None, Phone, Ok, Email, Alert, MouseRightButtonDoubleClick,
        QUESTION, ERROR, EXCLAMATION, WARNING, CHECKMARK, Warning = WARNING
    }

    public partial class MessageForm : Form
    {
        private System.Windows.Forms.Label messageLb;
        private System.Windows.Forms.Timer closeTimer;
        Joaqs.UI.XpButton continueBt;
        private System.Windows.Forms.PictureBox phoneIMG;
        private System.Windows.Forms.PictureBox alertIMG;
        private System.Windows.Forms.PictureBox okIMG;
        private System.Windows.Forms.PictureBox emailIMG;
        private System.ComponentModel.IContainer components;
        private ICON icon;
        private int delaySeconds = 3;

        public MessageForm(string pMsg, int pSeconds,ICON pIcon)
        {
            InitializeComponent();
            icon = pIcon;
            setIconAndBackground();
            continueBt.Visible = true;
            messageLb.Text = pMsg;
            if ((pIcon != ICON.Alert) && (pSeconds != -1))
            {
                this.closeTimer.Interval = pSeconds * 1000;
                this.closeTimer.Start();
            }
        }

        public MessageForm(string pMsg, ICON pIcon)
        {
            InitializeComponent();
            icon = pIcon;
            setIconAndBackground();
            continueBt.Visible = true;
            messageLb.Text = pMsg;
            if (pIcon != ICON.Alert)
            {
                this.closeTimer.Interval = delaySeconds * 1000;
                this.closeTimer.Start();
            }
        }

        private void setIconAndBackground()
        {
            alertIMG.Visible = false;
            okIMG.Visible = false;
            emailIMG.Visible = false;
            phoneIMG.Visible = false;
            switch (icon)
            {
                case ICON.Alert:
                    this.alertIMG.Visible = true;
                    this.BackColor = Color.IndianRed;
                    this.Opacity = 100;
                    break;
                case ICON.Email:
                    this.emailIMG.Visible = true;
                    break;
                case ICON.Ok:
                    this.okIMG.Visible = true;
                    break;
                case ICON.Phone:
                    this.phoneIMG.Visible = true;
                    break;
            }
        }
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageForm));
            this.messageLb = new System.Windows.Forms.Label();
            this.closeTimer = new System.Windows.Forms.Timer(this.components);
            this.continueBt = new Joaqs.UI.XpButton();
            this.phoneIMG = new System.Windows.Forms.PictureBox();
            this.alertIMG = new System.Windows.Forms.PictureBox();
            this.okIMG = new System.Windows.Forms.PictureBox();
            this.emailIMG = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.phoneIMG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertIMG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okIMG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emailIMG)).BeginInit();
            this.SuspendLayout();
            // 
            // messageLb
            // 
            this.messageLb.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.messageLb, "messageLb");
            this.messageLb.Name = "messageLb";
            // 
            // closeTimer
            // 
            this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
            // 
            // continueBt
            // 
            resources.ApplyResources(this.continueBt, "continueBt");
            this.continueBt.Name = "continueBt";
            this.continueBt.Click += new System.EventHandler(this.continueBt_Click);
            // 
            // phoneIMG
            // 
            resources.ApplyResources(this.phoneIMG, "phoneIMG");
            this.phoneIMG.Name = "phoneIMG";
            this.phoneIMG.TabStop = false;
            // 
            // alertIMG
            // 
            resources.ApplyResources(this.alertIMG, "alertIMG");
            this.alertIMG.Name = "alertIMG";
            this.alertIMG.TabStop = false;
            // 
            // okIMG
            // 
            resources.ApplyResources(this.okIMG, "okIMG");
            this.okIMG.Name = "okIMG";
            this.okIMG.TabStop = false;
            // 
            // emailIMG
            // 
            resources.ApplyResources(this.emailIMG, "emailIMG");
            this.emailIMG.Name = "emailIMG";
            this.emailIMG.TabStop = false;
            // 
            // MessageForm
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ControlBox = false;
            this.Controls.Add(this.emailIMG);
            this.Controls.Add(this.okIMG);
            this.Controls.Add(this.alertIMG);
            this.Controls.Add(this.phoneIMG);
            this.Controls.Add(this.continueBt);
            this.Controls.Add(this.messageLb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "MessageForm";
            this.Opacity = 0.85;
            ((System.ComponentModel.ISupportInitialize)(this.phoneIMG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertIMG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okIMG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emailIMG)).EndInit();
            this.ResumeLayout(false);

        }

        private void closeTimer_Tick(object sender, System.EventArgs e)
        {
            closeTimer.Stop();
            this.Close();
        }

        private void continueBt_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
