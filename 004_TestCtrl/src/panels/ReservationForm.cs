/*
 * A dialog that shows the reservations of the host selected in the parent badgePanel: title
 * dropdown, owner, start and end, note, and two read-only grids of booked resources and external
 * participants. The constructor styles both grids and fills the dropdown with that host's
 * reservations on the parent's start date, which renders the first one. If the current badge is
 * tied to a reservation, it then renders that reservation and locks the dropdown. After that,
 * picking another title re-renders the form. The attach button stores the selected id in the
 * parent's view state, refreshes the parent and closes. Every data call creates its own
 * DomainDataController.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using torraLia;
using System.Data;
using evmeRo.Misc;

namespace TestCtrl.panels
{
	/// <summary>
	/// Summary description for ReservationForm.
	/// </summary>
	public class ReservationForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private MyXPButton.MyXPButton choosereservationBT;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private Joaqs.UI.XpTextBox noteFld;
		private System.Windows.Forms.Label label3;
		private Joaqs.UI.XpTextBox startdateFld;
		private Joaqs.UI.XpTextBox enddateFld;
		private System.Windows.Forms.Label label1;
		private Joaqs.UI.XpTextBox ownername;
		private MyXPButton.MyXPButton closeBT;
		private System.Windows.Forms.Label label7;
		private belraTro.talleRelComboBox reservationdd;
		private evmeRo.Misc.ReadOnlyGrid guestBox;

		private TestCtrl.badgePanel mainForm;
		private evmeRo.Misc.ReadOnlyGrid resourceBox;

		public ReservationForm(TestCtrl.badgePanel parent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// mainForm must be assigned before populateReservationDropdown, which reads the
			// parent's host dropdown and start time picker.
			mainForm = parent;
			initializeParticipantGrid();
			initializeResourceGrid();
			// This call is outside the try below. A failure to read the host id is rethrown and
			// escapes the constructor.
			populateReservationDropdown();
			try
			{
				if(mainForm.aViewState.Badge!=null)
				{
					CBadge b = mainForm.aViewState.Badge;
					if(b.RelatedToReservation)
					{
						renderReservation(b.ReservationId);
					}
				}
			}
			catch(Exception)
			{
				// Any failure while loading the linked reservation is shown as a deleted
				// reservation, and the closed form is not shown.
				MessageBox.Show(CTools.getTranslation("msg_reservation_deleted"));
				this.Close();
			}
			// The text fields end up read-only on every path. Only the dropdown and the attach
			// button depend on the badge.
			lockFields();
			if(mainForm.aViewState.Badge!=null && mainForm.aViewState.Badge.RelatedToReservation)
			{
				reservationdd.ReadOnly = true;
				choosereservationBT.Visible = false;
				
			}
			else
			{
				reservationdd.ReadOnly = false;	
			}
			// The handler is attached only after the initial binding and selection, so those steps
			// do not trigger the handler.
			this.reservationdd.SelectedIndexChanged += new System.EventHandler(this.reservationdd_SelectedIndexChanged);
		
		}

		private void initializeParticipantGrid()
		{
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			tableStyle.HeaderBackColor = guestBox.HeaderBackColor;
			tableStyle.RowHeadersVisible = guestBox.RowHeadersVisible;
			tableStyle.GridLineStyle = guestBox.GridLineStyle;
			tableStyle.AlternatingBackColor = System.Drawing.Color.FromArgb(213,218,226);
			tableStyle.AllowSorting = guestBox.AllowSorting;

			// The style only applies when the bound table's name matches "guests". Otherwise the
			// grid shows its default columns.
			tableStyle.MappingName = "guests";
	
			DataGridNoActiveCellColumn columnStyle;

			columnStyle = new DataGridNoActiveCellColumn();
			columnStyle.MappingName = "Firstname";
			columnStyle.HeaderText = CTools.getTranslation("col_firstname");
			columnStyle.Width = 125;
			tableStyle.GridColumnStyles.Add( columnStyle );

			columnStyle = new DataGridNoActiveCellColumn();
			columnStyle.MappingName = "Lastname";
			columnStyle.HeaderText = CTools.getTranslation("col_lastname");
			columnStyle.Width = 125;
			tableStyle.GridColumnStyles.Add( columnStyle );

			columnStyle = new DataGridNoActiveCellColumn();
			columnStyle.MappingName = "Company";
			columnStyle.HeaderText = CTools.getTranslation("col_company");
			columnStyle.Width = 120;
			tableStyle.GridColumnStyles.Add( columnStyle );

			this.guestBox.TableStyles.Add(tableStyle);

			this.guestBox.ReadOnly=true;
		}
		private void initializeResourceGrid()
		{
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			tableStyle.HeaderBackColor = resourceBox.HeaderBackColor;
			tableStyle.HeaderFont = resourceBox.HeaderFont;
			tableStyle.RowHeadersVisible = resourceBox.RowHeadersVisible;
			tableStyle.GridLineStyle = resourceBox.GridLineStyle;
			tableStyle.AlternatingBackColor = System.Drawing.Color.FromArgb(213,218,226);
			tableStyle.AllowSorting = resourceBox.AllowSorting;

			// The two formatted columns below are not in the query result;
			// populateResourcesListBox adds them before binding.
			tableStyle.MappingName = "bookings";
	
			DataGridNoActiveCellColumn columnStyle;

			columnStyle = new DataGridNoActiveCellColumn();
			columnStyle.MappingName = "resourcename";
			columnStyle.HeaderText = CTools.getTranslation("col_resourcename");
			columnStyle.Width = 120;
			tableStyle.GridColumnStyles.Add( columnStyle );

			columnStyle = new DataGridNoActiveCellColumn();
			columnStyle.MappingName = "bookingamount";
			columnStyle.HeaderText = CTools.getTranslation("col_quantity");
			columnStyle.Width = 45;
			tableStyle.GridColumnStyles.Add( columnStyle );		

			columnStyle = new DataGridNoActiveCellColumn();
			columnStyle.MappingName = "bookingstart_formatted";
			columnStyle.HeaderText = CTools.getTranslation("col_startdatetime");
			columnStyle.Width = 100;
			tableStyle.GridColumnStyles.Add( columnStyle );

			columnStyle = new DataGridNoActiveCellColumn();
			columnStyle.MappingName = "bookingend_formatted";
			columnStyle.HeaderText = CTools.getTranslation("col_enddatetime");
			columnStyle.Width = 100;
			tableStyle.GridColumnStyles.Add( columnStyle );		
	
			this.resourceBox.TableStyles.Add(tableStyle);
		}

		private void lockFields()
		{
			// A white background keeps the locked boxes looking like ordinary fields.
			ownername.ReadOnly								=	true;
			ownername.BackColor								=	Color.White;
            
			
			startdateFld.ReadOnly							=	true;
			startdateFld.BackColor							=	Color.White;
			

			enddateFld.ReadOnly								=	true;
			enddateFld.BackColor							=	Color.White;
			

			noteFld.ReadOnly							=	true;
			noteFld.BackColor							=	Color.White;
			

			
		}

		/// <summary>
		/// Fills every field for one reservation: its owner's full name, start and end as short
		/// date plus short time, and the note. Then it loads both grids and makes the form visible.
		/// Data errors are not caught here; each caller catches them in its own way.
		/// </summary>
		public void renderReservation(long pReservationId)
		{
			DomainDataController odc = new DomainDataController();
			CReservation r = odc.getReservation(pReservationId);

			CHost owner = odc.getHost(r.OwnerId);
			reservationdd.SelectedValue = r.Id;
			ownername.Text = owner.Fullname();

			startdateFld.Text = r.StartDateTime.ToShortDateString() + " " + r.StartDateTime.ToShortTimeString();
			enddateFld.Text = r.EndDateTime.ToShortDateString() + " " + r.EndDateTime.ToShortTimeString();

			noteFld.Text = r.Comment;

			populateResourcesListBox(pReservationId);
			populateGuestListBox(pReservationId);

			this.Visible=true;
		}


		private void populateReservationDropdown()
		{
			try
			{
				DomainDataController odc = new DomainDataController();
				// Convert.ToInt32 throws if nothing is selected, and the outer catch rethrows the
				// exception unchanged.
				long _hostId = System.Convert.ToInt32(mainForm.hostnamedd.SelectedValue.ToString());
				
				DateTime _date = System.DateTime.Now;
				try
				{
					// If reading the picker fails, the reservations are looked up for the current
					// date and time instead.
					_date = mainForm.startTimePicker.Value;
				}
				catch(Exception)
				{
				}
				DataSet ds = odc.getReservationsForHostOnDate(_hostId,_date);

				reservationdd.DataSource = ds.Tables[0].DefaultView;
				reservationdd.DisplayMember = "name";
				reservationdd.ValueMember = "reservation_id";
				// With no reservations, SelectedValue is null and converts to 0. A failure in
				// rendering leaves the fields empty instead of their designer text.
				try
				{
					long _reservationId = System.Convert.ToInt32(reservationdd.SelectedValue);
					renderReservation(_reservationId);
				}
				catch(Exception)
				{
					ownername.Text = "";
					startdateFld.Text = "";
					enddateFld.Text = "";
					noteFld.Text = "";
				}
			}
			catch(Exception)
			{
				throw;
			}
		}

		private void populateGuestListBox(long pReservationId)
		{
			// An id of 0 or less leaves the grid bound to whatever it showed before.
			if(pReservationId>0)
			{
				DomainDataController odc = new DomainDataController();
				DataSet ds = odc.getGuestsForReservation(pReservationId);

				// Populate the grid.
				this.guestBox.DataSource = ds.Tables[0].DefaultView;

			}
		}

		private void populateResourcesListBox(long pReservationId)
		{
			if(pReservationId>0)
			{
				DomainDataController odc = new DomainDataController();
				DataSet ds = odc.getBookedResourcesForReservation(pReservationId);

				// create formatted dates
				ds.Tables[0].Columns.Add("bookingstart_formatted");
				ds.Tables[0].Columns.Add("bookingend_formatted");

				// Each row gets display strings. If either date fails to parse, both keep the
				// current time read before the parse.
				foreach( DataRow r in ds.Tables[0].Rows)
				{
					DateTime _start;
					DateTime _end;
					_start = System.DateTime.Now;
					_end=System.DateTime.Now;
					try
					{
						_start = System.Convert.ToDateTime(r["bookingstart"].ToString());
						_end = System.Convert.ToDateTime(r["bookingend"].ToString());
					}
					catch(Exception)
					{
					}
					r["bookingstart_formatted"]=_start.ToShortDateString() + " " + _start.ToShortTimeString();
					try
					{
						// Equal start and end give an empty end column. For example, a booking
						// from 10:00 to 10:00 shows only its start.
						if(_start.CompareTo(_end)==0)
						{
							r["bookingend_formatted"]="";
						}
						else
						{
							r["bookingend_formatted"]=_end.ToShortDateString() + " " + _end.ToShortTimeString();
						}
					}
					catch(Exception)
					{
					}


				}

				resourceBox.DataSource = ds.Tables[0].DefaultView;

			}
		}

		private void reservationdd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The selected id goes through Convert.ToInt32 and is then widened to long for
				// renderReservation.
				long _reservationId = System.Convert.ToInt32(reservationdd.SelectedValue);
				renderReservation(_reservationId);
			}
			catch(Exception)
			{
				// On failure, the raw selected value is shown instead of the rendered reservation.
				MessageBox.Show(reservationdd.SelectedValue.ToString());
			}
		}
		/// <summary>
		/// Disposes the designer components before the base form releases itself.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		private void InitializeComponent() 
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReservationForm));
			this.choosereservationBT = new MyXPButton.MyXPButton();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.noteFld = new Joaqs.UI.XpTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.startdateFld = new Joaqs.UI.XpTextBox();
			this.enddateFld = new Joaqs.UI.XpTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ownername = new Joaqs.UI.XpTextBox();
			this.closeBT = new MyXPButton.MyXPButton();
			this.label7 = new System.Windows.Forms.Label();
			this.reservationdd = new belraTro.talleRelComboBox();
			this.guestBox = new evmeRo.Misc.ReadOnlyGrid();
			this.resourceBox = new evmeRo.Misc.ReadOnlyGrid();
			((System.ComponentModel.ISupportInitialize)(this.guestBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.resourceBox)).BeginInit();
			this.SuspendLayout();
			// 
			// choosereservationBT
			// 
			this.choosereservationBT.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.choosereservationBT.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.choosereservationBT.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.choosereservationBT.Location = new System.Drawing.Point(376, 336);
			this.choosereservationBT.Name = "choosereservationBT";
			this.choosereservationBT.Size = new System.Drawing.Size(120, 32);
			this.choosereservationBT.TabIndex = 1033;
			this.choosereservationBT.Text = "Tilknyt";
			this.choosereservationBT.Click += new System.EventHandler(this.choosereservationBT_Click);
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(12, 248);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 32);
			this.label5.TabIndex = 1046;
			this.label5.Text = "Eksterne deltagere";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(12, 160);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 1044;
			this.label2.Text = "Ressourcer";
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(12, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 1042;
			this.label4.Text = "Note";
			// 
			// noteFld
			// 
			this.noteFld.Location = new System.Drawing.Point(100, 96);
			this.noteFld.Multiline = true;
			this.noteFld.Name = "noteFld";
			this.noteFld.Size = new System.Drawing.Size(272, 56);
			this.noteFld.TabIndex = 1041;
			this.noteFld.Text = "Anders";
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(12, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 1040;
			this.label3.Text = "Tidspunkt";
			// 
			// startdateFld
			// 
			this.startdateFld.Location = new System.Drawing.Point(100, 72);
			this.startdateFld.Name = "startdateFld";
			this.startdateFld.Size = new System.Drawing.Size(96, 20);
			this.startdateFld.TabIndex = 1039;
			this.startdateFld.Text = "12-12-2005 12:00";
			// 
			// enddateFld
			// 
			this.enddateFld.Location = new System.Drawing.Point(204, 72);
			this.enddateFld.Name = "enddateFld";
			this.enddateFld.Size = new System.Drawing.Size(96, 20);
			this.enddateFld.TabIndex = 1038;
			this.enddateFld.Text = "12-12-2005 12:00";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(12, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 1036;
			this.label1.Text = "Ejer";
			// 
			// ownername
			// 
			this.ownername.Location = new System.Drawing.Point(100, 48);
			this.ownername.Name = "ownername";
			this.ownername.Size = new System.Drawing.Size(272, 20);
			this.ownername.TabIndex = 1035;
			this.ownername.Text = "Anders";
			// 
			// closeBT
			// 
			this.closeBT.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.closeBT.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.closeBT.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.closeBT.Location = new System.Drawing.Point(16, 336);
			this.closeBT.Name = "closeBT";
			this.closeBT.Size = new System.Drawing.Size(120, 32);
			this.closeBT.TabIndex = 1047;
			this.closeBT.Text = "Luk";
			this.closeBT.Click += new System.EventHandler(this.closeBT_Click);
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(12, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 16);
			this.label7.TabIndex = 1034;
			this.label7.Text = "Titel";
			// 
			// reservationdd
			// 
			this.reservationdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.reservationdd.Location = new System.Drawing.Point(100, 24);
			this.reservationdd.Name = "reservationdd";
			this.reservationdd.ReadOnly = false;
			this.reservationdd.Size = new System.Drawing.Size(272, 21);
			this.reservationdd.TabIndex = 0;
			// 
			// guestBox
			// 
			this.guestBox.CaptionVisible = false;
			this.guestBox.DataMember = "";
			this.guestBox.HeaderBackColor = System.Drawing.Color.LightSteelBlue;
			this.guestBox.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.guestBox.Location = new System.Drawing.Point(100, 248);
			this.guestBox.Name = "guestBox";
			this.guestBox.RowHeadersVisible = false;
			this.guestBox.Size = new System.Drawing.Size(392, 72);
			this.guestBox.TabIndex = 1048;
			// 
			// resourceBox
			// 
			this.resourceBox.CaptionVisible = false;
			this.resourceBox.DataMember = "";
			this.resourceBox.HeaderBackColor = System.Drawing.Color.LightSteelBlue;
			this.resourceBox.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.resourceBox.Location = new System.Drawing.Point(100, 168);
			this.resourceBox.Name = "resourceBox";
			this.resourceBox.ReadOnly = true;
			this.resourceBox.RowHeadersVisible = false;
			this.resourceBox.Size = new System.Drawing.Size(392, 72);
			this.resourceBox.TabIndex = 1049;
			// 
			// ReservationForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.ClientSize = new System.Drawing.Size(512, 373);
			this.Controls.Add(this.resourceBox);
			this.Controls.Add(this.guestBox);
			this.Controls.Add(this.reservationdd);
			this.Controls.Add(this.choosereservationBT);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.noteFld);
			this.Controls.Add(this.startdateFld);
			this.Controls.Add(this.enddateFld);
			this.Controls.Add(this.ownername);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.closeBT);
			this.Controls.Add(this.label7);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReservationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ReservationForm";
			this.TopMost = true;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReservationForm_Paint);
			((System.ComponentModel.ISupportInitialize)(this.guestBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.resourceBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ReservationForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Paints a vertical gradient over the whole form on every repaint, from the darker top
			// color to the lighter bottom color.
			Rectangle rectangle = new Rectangle(0, 0, this.Width, this.Height);
			Color c1 = Color.FromArgb(128,165,207);
			Color c2 = Color.FromArgb(175,196,222);

			using (System.Drawing.Drawing2D.LinearGradientBrush Br = new System.Drawing.Drawing2D.LinearGradientBrush(rectangle, c1, c2, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(Br, rectangle);
			}
				
		}

		private void closeBT_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void choosereservationBT_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The id is stored before the parent refresh so ShowReservationButton can see it.
				// If conversion fails, nothing is stored, "NO BADGE" is shown and the form stays
				// open.
				mainForm.aViewState.ReservationId = System.Convert.ToInt32(reservationdd.SelectedValue);
				try
				{
					// Errors while reading the host or refreshing the parent are ignored, and the
					// form still closes.
					long _hostId = System.Convert.ToInt32(mainForm.hostnamedd.SelectedValue.ToString());
					mainForm.ShowReservationButton(_hostId);
				}
				catch(Exception)
				{
				}
				this.Close();
			}
			catch(Exception)
			{
				MessageBox.Show("NO BADGE");
			}
		}

	}
}
