/*
 * An empty user control: its constructor creates a component container, and Dispose releases that
 * container only when called with disposing set to true.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using NLog;

namespace evmeRo
{
    public partial class UserControl1 : UserControl
    {
        private System.ComponentModel.Container components;

        public UserControl1()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The null check skips the release if InitializeComponent never assigned the
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
