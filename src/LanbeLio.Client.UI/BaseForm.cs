using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using LanbeLio.Client.Regional;

namespace LanbeLio.Client.UI
{
    /// <summary>
    /// Terminology used overall:
    /// 
    /// Macroscopic
    /// - Worksheet
    /// - Block (of code)
    /// - Form
    /// - Control
    /// - Microscopic
    /// - Tags
    /// </summary>
    public class BaseForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The constructor sets the title via LocalString.Get, so localized strings must be
        /// loadable before any derived form is created.
        /// </summary>
        public BaseForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal; on the finalizer path (disposing
            // false) other managed objects may already be finalized.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs on both paths so the base form always releases its window handle.
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseForm));
            this.SuspendLayout();
            // 
            // BaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BaseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = LocalString.Get("General_General_CompanyName");
            this.ResumeLayout(false);
            this.ShowIcon = false;

        }
        #endregion
    }
}
