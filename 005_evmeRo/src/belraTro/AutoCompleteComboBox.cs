/*
 * Combo box that completes typed text against its own items and can act read-only. OnKeyDown
 * records whether the last key may trigger completion. OnTextChanged then selects the first
 * matching item and highlights the completed tail. OnValidating can demand an exact match, raising
 * NotInList when none exists. The ReadOnly flag swallows editing keys, key presses and left-button
 * clicks, and DropDownOnKey opens the list on typing and closes it on leaving.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

using evmeRo;
using Joaqs.UI;



namespace belraTro {
    public class AutoCompleteComboBox : XpComboBox {

        public event CancelEventHandler NotInList;
        /// <summary>
        /// Set by OnKeyDown before the text changes: false after Backspace or Delete, so removing
        /// characters is not immediately refilled by completion.
        /// </summary>
        private bool _inEditMode;
        private bool _limitToList = true;
        private bool _readOnly;
        private bool _dropDown;
        private bool _findExact;
        public ArrayList _data;


        public AutoCompleteComboBox() {

        }
        string aLastInput = "";

        [Category("Behavior")]
        public bool ReadOnly {
            set { this._readOnly = value; }
            get { return this._readOnly; }
        }
        [Category("FindExact")]
        public bool FindExact {
            set { this._findExact = value; }
            get { return this._findExact; }
        }


        [Category("Behavior")]
        public bool LimitToList {
            set { this._limitToList = value; }
            get { return this._limitToList; }
        }

        [Category("Behavior")]
        public bool DropDownOnKey {
            set { this._dropDown = value; }
            get { return this._dropDown; }
        }


        protected virtual void OnNotInList(System.ComponentModel.CancelEventArgs e) {
            if (NotInList != null) {
                NotInList(this, e);
            }
        }


        protected override void OnDropDown(EventArgs e) {
            base.OnDropDown(e);
        }


        /// <summary>
        /// Example with items "Apple" and "Apricot": typing "app" finds "Apple" with FindString
        /// (prefix match, or whole match when FindExact is set), selects it, then highlights "le"
        /// so the next keystroke overwrites the completion.
        /// </summary>
        protected override void OnTextChanged(EventArgs e) {
            if (this._inEditMode) {
                string text = this.Text;
                int n;
                if (_findExact) {
                    n = this.FindStringExact(text);
                } else {
                    n = this.FindString(text);
                }
                if (n >= 0) {
                    // The flag is cleared while SelectedIndex is set because that assignment
                    // changes Text and re-enters this method; without it the nested call would
                    // search again.
                    this._inEditMode = false;
                    this.SelectedIndex = n;
                    this._inEditMode = true;
                    // Selection starts after the typed characters and runs to the end of the item
                    // text.
                    this.Select(text.Length, this.Text.Length);
                }
            }

            base.OnTextChanged(e);
        }



        protected override void OnLeave(EventArgs e) {
            if (this.DropDownOnKey) {
                this.DroppedDown = false;
            }
            base.OnLeave(e);
        }



        /// <summary>
        /// With LimitToList, text that matches no item exactly goes to NotInList handlers, which
        /// may set e.Cancel to keep focus here; an exact match is selected so SelectedIndex agrees
        /// with the text.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e) {
            if (this._limitToList) {
                int n = this.FindStringExact(this.Text);
                if (n == -1) {
                    this.OnNotInList(e);
                }
                else {
                    this.SelectedIndex = n;
                }
            }
            base.OnValidating(e);
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            // In read-only mode, arrow keys and Delete are consumed so they cannot change the
            // selection.
            if (this.ReadOnly) {
                if (e.KeyCode == Keys.Up ||
                    e.KeyCode == Keys.Down ||
                    e.KeyCode == Keys.Delete) {
                    e.Handled = true;
                    return;
                }
            }



            if (this.DropDownOnKey) {
                // Any key except F1 to F12 opens the list, so function-key shortcuts still work
                // without a drop-down appearing.
                if (e.KeyCode != Keys.F1 && e.KeyCode != Keys.F2 && e.KeyCode != Keys.F3 && e.KeyCode != Keys.F4
                    && e.KeyCode != Keys.F5 && e.KeyCode != Keys.F6 && e.KeyCode != Keys.F7 && e.KeyCode != Keys.F8 && e.KeyCode != Keys.F9
                    && e.KeyCode != Keys.F10 && e.KeyCode != Keys.F11 && e.KeyCode != Keys.F12) {
                    this.DroppedDown = true;
                }
            }

            this._inEditMode = ((e.KeyCode != Keys.Back) && (e.KeyCode != Keys.Delete));
            base.OnKeyDown(e);
        }


        protected override void OnKeyPress(KeyPressEventArgs e) {
            if (this.ReadOnly) {
                e.Handled = true;
                return;
            }

            base.OnKeyPress(e);
        }

        protected override void WndProc(ref Message m) {
            // 0x201 and 0x203 are the Win32 left-button down and double-click messages; in
            // read-only mode they only take focus and are not passed on, so the list cannot be
            // opened by mouse.
            if ((m.Msg == 0x201) || (m.Msg == 0x203)) {

                if (this.ReadOnly) {
                    // Eat the mouse event
                    this.Focus();
                    return;
                }
            }
            base.WndProc(ref m);
        }



        public string getLastInputText() {
            return aLastInput;
        }

    }
}
