using System;
using System.Windows.Forms;

using LanbeLio.Client.Regional;

namespace LanbeLio.Client.UI
{
    partial class ConnectErrorPrompt
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button Retry;
        private System.Windows.Forms.Button UpdateProxy;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Label warning;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.Retry = new System.Windows.Forms.Button();
            this.UpdateProxy = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.warning = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Retry
            // 
            this.Retry.Location = new System.Drawing.Point(5, 48);
            this.Retry.Name = "Retry";
            this.Retry.Size = new System.Drawing.Size(90, 25);
            this.Retry.TabIndex = 0;
            this.Retry.Text = "Retry";
            this.Retry.Click += new System.EventHandler(this.Retry_Click);
            // 
            // UpdateProxy
            // 
            this.UpdateProxy.Location = new System.Drawing.Point(101, 48);
            this.UpdateProxy.Name = "UpdateProxy";
            this.UpdateProxy.Size = new System.Drawing.Size(90, 25);
            this.UpdateProxy.TabIndex = 1;
            this.UpdateProxy.Text = "Update Proxy";
            this.UpdateProxy.Click += new System.EventHandler(this.UpdateProxy_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(197, 48);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(90, 25);
            this.Cancel.TabIndex = 2;
            this.Cancel.Text = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // warning
            // 
            this.warning.Font = new System.Drawing.Font("Tahoma", 8F);
            this.warning.ForeColor = System.Drawing.SystemColors.InfoText;
            this.warning.Location = new System.Drawing.Point(7, 2);
            this.warning.Name = "warning";
            this.warning.Size = new System.Drawing.Size(290, 36);
            this.warning.TabIndex = 4;
            this.warning.Text = LocalString.Get("General_General_CantConnectToServerEscaped");
            this.warning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ConnectErrorPrompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 78);
            this.Controls.Add(this.warning);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.UpdateProxy);
            this.Controls.Add(this.Retry);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.TopMost = true;
            this.Name = "ConnectErrorPrompt";
            this.ShowInTaskbar = false;
            this.Text = LocalString.Get("General_General_CantConnectToServerTitle");
            this.ResumeLayout(false);

        }

        #endregion

    }
}
