/*
 * Provides a button editor whose button opens a modal expression editor in advanced mode. The
 * dialog is seeded from the current value, and the edited text is stored back only when the dialog
 * ends with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class ExpressionButtonEdit : ButtonEdit
    {
        private IContainer components = null;

        public ExpressionButtonEdit()
        {
            InitializeComponent();
        }

        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            base.OnClickButton(buttonInfo);

            // The using block disposes the dialog form once it closes, however it was closed.
            using (Forms.FormExpressionEditor editor = new Forms.FormExpressionEditor(Parsers.Expressions.UI.FormExpressionEditor.ExpressionEditorViewMode.Advanced, false))
            {
                // Null and DBNull both start the editor with empty text. Any other value must be a
                // string, or the cast throws.
                if (EditValue == null)
                    editor.ExpressionText = String.Empty;
                else if (Convert.IsDBNull(EditValue))
                    editor.ExpressionText = String.Empty;
                else
                    editor.ExpressionText = (String)EditValue;

                // Any other dialog result leaves EditValue unchanged.
                if (editor.ShowDialog() == DialogResult.OK)
                {
                    EditValue = editor.ExpressionText;
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExpressionButtonEdit
            // 
            this.Name = "ExpressionButtonEdit";
            this.Size = new System.Drawing.Size(232, 27);
            this.ResumeLayout(false);

        }
    }
}
