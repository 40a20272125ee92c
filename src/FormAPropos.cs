using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalviLia
{
	/// <summary>
	/// Description résumée de FormAPropos.
	/// </summary>
	public class FormAPropos : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelTitre;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Label labelCopyright;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.ComponentModel.Container components = null;

		public FormAPropos()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			// The version is read from the assembly at run time, replacing the designer
			// placeholder text "Version ".
			labelVersion.Text = "Version " + ProductVersion;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Forms
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAPropos));
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelCopyright = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelTitre = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.Controls.Add(this.labelCopyright);
			this.panel1.Controls.Add(this.labelVersion);
			this.panel1.Controls.Add(this.labelTitre);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(328, 120);
			this.panel1.TabIndex = 0;
			// 
			// labelCopyright
			// 
			this.labelCopyright.BackColor = System.Drawing.Color.Black;
			this.labelCopyright.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.labelCopyright.Location = new System.Drawing.Point(160, 96);
			this.labelCopyright.Name = "labelCopyright";
			this.labelCopyright.Size = new System.Drawing.Size(152, 16);
			this.labelCopyright.TabIndex = 2;
			this.labelCopyright.Text = "Copyright © 2007 Paul Martin";
			// 
			// labelVersion
			// 
			this.labelVersion.BackColor = System.Drawing.Color.Black;
			this.labelVersion.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.labelVersion.Location = new System.Drawing.Point(144, 64);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(168, 23);
			this.labelVersion.TabIndex = 1;
			this.labelVersion.Text = "Version ";
			// 
			// labelTitre
			// 
			this.labelTitre.BackColor = System.Drawing.Color.Black;
			this.labelTitre.Font = new System.Drawing.Font("Monotype Corsiva", 27.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTitre.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.labelTitre.Location = new System.Drawing.Point(136, 8);
			this.labelTitre.Name = "labelTitre";
			this.labelTitre.Size = new System.Drawing.Size(152, 48);
			this.labelTitre.TabIndex = 0;
			this.labelTitre.Text = "JalviLia";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(100, 96);
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonOK.Location = new System.Drawing.Point(232, 128);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// FormAPropos
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(328, 158);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(336, 192);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(336, 192);
			this.Name = "FormAPropos";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "A propos...";
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The button is both AcceptButton and CancelButton with DialogResult.Cancel, so Enter,
		/// Escape and a click all end the dialog.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
