/*
 * Combo box with a read-only mode. When ReadOnly is set, typed characters and left-button clicks
 * or double-clicks are swallowed. The drop-down list is closed whenever focus leaves.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

using evmeRo;
using Joaqs.UI;



namespace belraTro {
    public class talleRelComboBox : XpComboBox {

        public event CancelEventHandler NotInList;
        private bool _readOnly;
        public ArrayList _data;

        public talleRelComboBox() {
        }

        [Category("Behavior")]
        public bool ReadOnly {
            set { this._readOnly = value; }
            get { return this._readOnly; }
        }


        protected override void OnLeave(EventArgs e) {
          
                // Closes the list on every focus loss, with no option to turn this off.
                this.DroppedDown = false;
            
            base.OnLeave(e);
        }

       

        protected override void OnKeyPress(KeyPressEventArgs e) {
            if (this.ReadOnly) {
                e.Handled = true;
                return;
            }

            base.OnKeyPress(e);
        }

        protected override void WndProc(ref Message m) {
            // Left-button down (0x201) and double-click (0x203) are dropped when read-only, after
            // giving the control focus.
            if ((m.Msg == 0x201) || (m.Msg == 0x203)) {

                if (this.ReadOnly) {
                    // Eat the mouse event
                    this.Focus();
                    return;
                }
            }
            base.WndProc(ref m);
        }


    }
}
