using System.Reflection;
using System.Windows.Forms;
using Joaqs.UI;
using Salamander.Windows.Forms;
using Xunit;

namespace Tests
{
	public class StandInTests
	{
		private static bool refused(InputTextBox pBox, char pKey)
		{
			KeyPressEventArgs lArgs = new KeyPressEventArgs(pKey);
			typeof(InputTextBox).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pBox, new object[] { lArgs });
			return lArgs.Handled;
		}

		[Fact]
		public void ANumberFieldTakesDigitsOnly()
		{
			InputTextBox lBox = new InputTextBox();
			lBox.InputType = InputType.Number;
			Assert.True(refused(lBox, 'a'));
			Assert.False(refused(lBox, '7'));
			Assert.False(refused(lBox, '\b'));
			Assert.False(refused(new InputTextBox(), 'a'));
		}

		[Fact]
		public void APanelClosesAndReopensAndTheBarRestacksTheOthers()
		{
			CollapsiblePanelBar lBar = new CollapsiblePanelBar();
			CollapsiblePanel lFirst = new CollapsiblePanel();
			CollapsiblePanel lSecond = new CollapsiblePanel();
			lFirst.SetBounds(0, 108, 100, 200);
			lSecond.SetBounds(0, 316, 100, 100);
			lBar.Controls.Add(lFirst);
			lBar.Controls.Add(lSecond);
			int lChanges = 0;
			lFirst.PanelStateChanged += delegate { lChanges++; };

			lFirst.PanelState = PanelState.Closed;
			Assert.Equal(CollapsiblePanel.TITLEHEIGHT, lFirst.Height);
			Assert.Equal(108 + CollapsiblePanel.TITLEHEIGHT + lBar.Spacing, lSecond.Top);

			lFirst.PanelState = PanelState.Opened;
			Assert.Equal(200, lFirst.Height);
			Assert.Equal(316, lSecond.Top);
			Assert.Equal(2, lChanges);
		}
	
		[Fact]
		public void AComboBoxSelectsAValueGivenInAnotherType()
		{
			System.Data.DataTable lItems = new System.Data.DataTable();
			lItems.Columns.Add("id", typeof(long));
			lItems.Columns.Add("name");
			lItems.Rows.Add(1L, "a");
			lItems.Rows.Add(2L, "b");
			XpComboBox lBox = new XpComboBox();
			new Form().Controls.Add(lBox);
			lBox.DataSource = lItems.DefaultView;
			lBox.DisplayMember = "name";
			lBox.ValueMember = "id";
			lBox.SelectedValue = "2";
			Assert.Equal(1, lBox.SelectedIndex);
			lBox.SelectedValue = 1;
			Assert.Equal(0, lBox.SelectedIndex);
		}
	}
}
