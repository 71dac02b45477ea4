/*
 * Keeps running counts of out, in and pre registrations and shows them as labels and a pie chart,
 * with a progress bar that advances once a second between refreshes. The counters change only
 * through the Update (add) and Set (replace) methods. Nothing is drawn until UpdatePie copies them
 * to the screen, resets the bar and then looks up the location name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.PieChart;
using System.Windows.Forms;
using torraLia;
using Trace = System.Diagnostics.Trace;

namespace TestCtrl
{
	public class StatusControl : UserControl
	{
		private Label statOutLabel;
		private Label label3;
		private Label label2;
		private Button button2;
		private Label statPreLabel;
		private Label statInLabel;
		private Button button4;
		private Button button3;
		private Label label1;
		private ProgressBar progressBar;
		private PieChartControl pieChartCtrl;
		private Container components = null;
		private Timer progressTimer;
		/// <summary>
		/// Running counts, changed only by the Update and Set methods and read only by UpdatePie.
		/// </summary>
		private int aNumbInRegistrated;
		private int aNumbOutRegistrated;
		private Label locationLB;
		private int aNumbPreRegistrated;

		public StatusControl()
		{
			InitializeComponent();
			progressTimer = new System.Windows.Forms.Timer();
			// Setting Enabled to true already starts the timer, which is why the else branch below
			// has to call Stop.
			progressTimer.Enabled = true;
			progressTimer.Interval = 1000;
			progressTimer.Tick += new EventHandler(updateProgressTimer_Tick);

			if (ConfigurationController.clientConfig.DataUpdateFrequency > 0)
			{
				progressBar.Value = 0;
				progressBar.Maximum = 100;
				// Integer division: a frequency of 30 gives a step of 3, so the bar reaches its
				// maximum of 100 on the 34th one-second tick, where PerformStep clamps it.
				progressBar.Step = progressBar.Maximum / ConfigurationController.clientConfig.DataUpdateFrequency;
				progressTimer.Start();
			}
			else
			{
				progressBar.Visible = false;
				progressTimer.Stop();
			}
		}

		/// <summary>
		/// UpdatePie sets the bar back to zero, so the bar shows the time since the last refresh.
		/// </summary>
		public void updateProgressTimer_Tick(object sender, EventArgs e)
		{
			progressBar.PerformStep();
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// The progress timer is not in components, so it is stopped here.
				progressTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Update methods add pCount to a counter, so a negative value lowers it; the Set
		/// methods replace it. Neither redraws; call UpdatePie to show the change.
		/// </summary>
		public void UpdateNumbPreRegistration(int pCount)
		{
			aNumbPreRegistrated += pCount;
		}

		public void UpdateNumbInRegistration(int pCount)
		{
			aNumbInRegistrated += pCount;
		}

		public void UpdateNumbOutRegistration(int pCount)
		{
			aNumbOutRegistrated += pCount;
		}

		public void SetNumbPreRegistration(int pCount)
		{
			aNumbPreRegistrated = pCount;
		}

		public void SetNumbInRegistration(int pCount)
		{
			aNumbInRegistrated = pCount;
		}

		public void SetNumbOutRegistration(int pCount)
		{
			aNumbOutRegistrated = pCount;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusControl));
			this.pieChartCtrl = new System.Drawing.PieChart.PieChartControl();
			this.statOutLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.statPreLabel = new System.Windows.Forms.Label();
			this.statInLabel = new System.Windows.Forms.Label();
			this.button4 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.locationLB = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pieChartCtrl
			// 
			resources.ApplyResources(this.pieChartCtrl, "pieChartCtrl");
			this.pieChartCtrl.Name = "pieChartCtrl";
			// 
			// statOutLabel
			// 
			resources.ApplyResources(this.statOutLabel, "statOutLabel");
			this.statOutLabel.Name = "statOutLabel";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.Color.Green;
			resources.ApplyResources(this.button2, "button2");
			this.button2.Name = "button2";
			this.button2.TabStop = false;
			this.button2.UseVisualStyleBackColor = false;
			// 
			// statPreLabel
			// 
			resources.ApplyResources(this.statPreLabel, "statPreLabel");
			this.statPreLabel.Name = "statPreLabel";
			// 
			// statInLabel
			// 
			resources.ApplyResources(this.statInLabel, "statInLabel");
			this.statInLabel.Name = "statInLabel";
			// 
			// button4
			// 
			this.button4.BackColor = System.Drawing.Color.Yellow;
			resources.ApplyResources(this.button4, "button4");
			this.button4.Name = "button4";
			this.button4.TabStop = false;
			this.button4.UseVisualStyleBackColor = false;
			// 
			// button3
			// 
			this.button3.BackColor = System.Drawing.Color.Red;
			resources.ApplyResources(this.button3, "button3");
			this.button3.Name = "button3";
			this.button3.TabStop = false;
			this.button3.UseVisualStyleBackColor = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// locationLB
			// 
			resources.ApplyResources(this.locationLB, "locationLB");
			this.locationLB.Name = "locationLB";
			this.locationLB.Click += new System.EventHandler(this.locationLB_Click);
			// 
			// StatusControl
			// 
			this.Controls.Add(this.locationLB);
			this.Controls.Add(this.statOutLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.statPreLabel);
			this.Controls.Add(this.statInLabel);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.pieChartCtrl);
			this.Name = "StatusControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#endregion




		public void showVIPMessage()
		{

		}

		public void UpdatePie()
		{
			try
			{
				progressBar.Value = 0;
				pieChartCtrl.Colors = new Color[]{Color.Red,
												 Color.Green,
												 Color.Yellow};
				pieChartCtrl.SliceRelativeDisplacements = new float[] { 0.2f, 0.2f, 0.2f };
				pieChartCtrl.LeftMargin = 10f;
				pieChartCtrl.RightMargin = 10f;
				pieChartCtrl.TopMargin = 10f;
				pieChartCtrl.BottomMargin = 10f;
				pieChartCtrl.SliceRelativeHeight = 0.25f;
				pieChartCtrl.InitialAngle = -90f;

				System.Collections.ArrayList items = new System.Collections.ArrayList();

				int aInRegistrated = 0;
				int aOutRegistrated = 0;
				int aPreRegistrated = 0;

				aInRegistrated = this.aNumbInRegistrated;
				aOutRegistrated = this.aNumbOutRegistrated;
				aPreRegistrated = this.aNumbPreRegistrated;

				// Values are listed out, in, pre, in the same order as the colours red, green,
				// yellow set above.
				items.Add((decimal)aOutRegistrated);
				items.Add((decimal)aInRegistrated);
				items.Add((decimal)aPreRegistrated);
				statOutLabel.Text = aOutRegistrated.ToString();
				statInLabel.Text = aInRegistrated.ToString();
				statPreLabel.Text = aPreRegistrated.ToString();
				if (aOutRegistrated > 0 || aInRegistrated > 0 || aPreRegistrated > 0)
				{
					this.pieChartCtrl.Visible = true;
					pieChartCtrl.Values = (decimal[])items.ToArray(typeof(decimal));
				}
				else
					this.pieChartCtrl.Visible = false;
				// Last, so a failed location lookup leaves the pie updated with the labels.
				setLocation();
			}
			catch (Exception ex)
			{
				// Any failure in UpdatePie, including one rethrown by setLocation, only goes to
				// the trace output, and whatever was set before it stays on screen.
				Trace.WriteLine(ex.Message);
			}
		}

		private void setLocation()
		{
			try
			{
				DomainDataController ddc = new DomainDataController();
				locationLB.Text = ddc.getLocation(ConfigurationController.clientConfig.ReceptionLocationId).Name;
			}
			catch (Exception)
			{ throw; }

		}

		private void locationLB_Click(object sender, EventArgs e)
		{

		}
	}
}
