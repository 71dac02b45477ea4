using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

namespace TestCtrl
{
    public partial class MessageLicensForm : Form
    {
        private System.Windows.Forms.Timer closeTimer;
        private System.ComponentModel.IContainer components;
        private LinkLabel linkLabel1;
        private BackgroundWorker timeoutWorker;
        private int delaySeconds = 3;
        private Button ResumeBT;
        private WebBrowser webBrowser;
        private PictureBox pictureBox1;
        private bool isRegisteredLicens;
        
        public MessageLicensForm(int pSeconds, string pURL, bool isRegistered)
        {
            InitializeComponent();
            delaySeconds = pSeconds;
            isRegisteredLicens = isRegistered;
            ResumeBT.Enabled = false;
            timeoutWorker.WorkerReportsProgress = true;
            timeoutWorker.RunWorkerAsync();
            webBrowser.Navigate(pURL);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageLicensForm));
            this.closeTimer = new System.Windows.Forms.Timer(this.components);
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.timeoutWorker = new System.ComponentModel.BackgroundWorker();
            this.ResumeBT = new System.Windows.Forms.Button();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // closeTimer
            // 
            this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            // 
            // timeoutWorker
            // 
            this.timeoutWorker.WorkerReportsProgress = true;
            this.timeoutWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.timeoutWorker_DoWork);
            this.timeoutWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.timeoutWorker_RunWorkerCompleted);
            this.timeoutWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.timeoutWorker_ProgressChanged);
            // 
            // ResumeBT
            // 
            resources.ApplyResources(this.ResumeBT, "ResumeBT");
            this.ResumeBT.Name = "ResumeBT";
            this.ResumeBT.UseVisualStyleBackColor = true;
            this.ResumeBT.Click += new System.EventHandler(this.ResumeBT_Click);
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // MessageLicensForm
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.ResumeBT);
            this.Controls.Add(this.linkLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "MessageLicensForm";
            this.Opacity = 0.85;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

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

        private void timeoutWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (delaySeconds-- > 1)
            {
                System.Threading.Thread.Sleep(1000);
                timeoutWorker.ReportProgress(0);
            }

        }

        private void timeoutWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ResumeBT.Text = delaySeconds.ToString();
            
        }

        private void timeoutWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ResumeBT.Enabled = true;
            ResumeBT.Text = "Proceed";
        
        }

        private void ResumeBT_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.ToString().Contains("#"))
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                if (!isRegisteredLicens)
                {
                    p.StartInfo.FileName = evmeRo.Tools.GetWebLink(evmeRo.Tools.PAGETYPE.DO_REGISTRATION);
                }
                else
                {
                    p.StartInfo.FileName = evmeRo.Tools.GetWebLink(evmeRo.Tools.PAGETYPE.BUY);
                }
                p.StartInfo.CreateNoWindow = false;
                p.StartInfo.UseShellExecute = true;
                p.Start();
            }
        }
        
    }
}
