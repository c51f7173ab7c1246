namespace CalmeFen.ApplicationType
{
    partial class IOControllerApplicationForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox comboBox_Ain1;
        private System.Windows.Forms.ComboBox comboBox_Ain2;
        private System.Windows.Forms.ComboBox comboBox_Aout1;
        private System.Windows.Forms.ComboBox comboBox_Aout2;
        private System.Windows.Forms.ComboBox comboBox_Din1;
        private System.Windows.Forms.ComboBox comboBox_Dout1;
        private System.Windows.Forms.ComboBox comboBox_Dout2;
        private System.Windows.Forms.Label label_Ain1;
        private System.Windows.Forms.Label label_Ain2;
        private System.Windows.Forms.Label label_Aout1;
        private System.Windows.Forms.Label label_Aout2;
        private System.Windows.Forms.Label label_Din1;
        private System.Windows.Forms.Label label_Din2;
        private System.Windows.Forms.Label label_Dout1;
        private System.Windows.Forms.Label label_Dout2;
        private System.Windows.Forms.Button button_Update;
        private System.Windows.Forms.Label label_Close;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboBox_Ain1 = new System.Windows.Forms.ComboBox();
            this.label_Ain1 = new System.Windows.Forms.Label();
            this.comboBox_Ain2 = new System.Windows.Forms.ComboBox();
            this.label_Ain2 = new System.Windows.Forms.Label();
            this.comboBox_Aout1 = new System.Windows.Forms.ComboBox();
            this.label_Aout1 = new System.Windows.Forms.Label();
            this.comboBox_Aout2 = new System.Windows.Forms.ComboBox();
            this.label_Aout2 = new System.Windows.Forms.Label();
            this.comboBox_Din1 = new System.Windows.Forms.ComboBox();
            this.label_Din1 = new System.Windows.Forms.Label();
            this.comboBox_Din2 = new System.Windows.Forms.ComboBox();
            this.label_Din2 = new System.Windows.Forms.Label();
            this.comboBox_Dout1 = new System.Windows.Forms.ComboBox();
            this.label_Dout1 = new System.Windows.Forms.Label();
            this.comboBox_Dout2 = new System.Windows.Forms.ComboBox();
            this.label_Dout2 = new System.Windows.Forms.Label();
            this.label_bytes = new System.Windows.Forms.Label();
            this.button_Update = new System.Windows.Forms.Button();
            this.label_Close = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // comboBox_Ain1
            this.label_Ain1.Name = "label_Ain1";
            this.label_Ain1.Text = "AIN1";
            this.label_Ain1.Location = new System.Drawing.Point(12, 51);
            this.label_Ain1.AutoSize = true;
            this.comboBox_Ain1.Name = "comboBox_Ain1";
            this.comboBox_Ain1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Ain1.Location = new System.Drawing.Point(72, 48);
            this.comboBox_Ain1.Size = new System.Drawing.Size(230, 24);
            this.comboBox_Ain1.SelectedIndexChanged += new System.EventHandler(this.comboBox_Ain1_SelectedIndexChanged);
            this.Controls.Add(this.label_Ain1);
            this.Controls.Add(this.comboBox_Ain1);
            // comboBox_Ain2
            this.label_Ain2.Name = "label_Ain2";
            this.label_Ain2.Text = "AIN2";
            this.label_Ain2.Location = new System.Drawing.Point(332, 51);
            this.label_Ain2.AutoSize = true;
            this.comboBox_Ain2.Name = "comboBox_Ain2";
            this.comboBox_Ain2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Ain2.Location = new System.Drawing.Point(392, 48);
            this.comboBox_Ain2.Size = new System.Drawing.Size(230, 24);
            this.comboBox_Ain2.SelectedIndexChanged += new System.EventHandler(this.comboBox_Ain2_SelectedIndexChanged);
            this.Controls.Add(this.label_Ain2);
            this.Controls.Add(this.comboBox_Ain2);
            // comboBox_Aout1
            this.label_Aout1.Name = "label_Aout1";
            this.label_Aout1.Text = "AOUT1";
            this.label_Aout1.Location = new System.Drawing.Point(12, 91);
            this.label_Aout1.AutoSize = true;
            this.comboBox_Aout1.Name = "comboBox_Aout1";
            this.comboBox_Aout1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Aout1.Location = new System.Drawing.Point(72, 88);
            this.comboBox_Aout1.Size = new System.Drawing.Size(230, 24);
            this.comboBox_Aout1.SelectedIndexChanged += new System.EventHandler(this.comboBox_Aout1_SelectedIndexChanged);
            this.Controls.Add(this.label_Aout1);
            this.Controls.Add(this.comboBox_Aout1);
            // comboBox_Aout2
            this.label_Aout2.Name = "label_Aout2";
            this.label_Aout2.Text = "AOUT2";
            this.label_Aout2.Location = new System.Drawing.Point(332, 91);
            this.label_Aout2.AutoSize = true;
            this.comboBox_Aout2.Name = "comboBox_Aout2";
            this.comboBox_Aout2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Aout2.Location = new System.Drawing.Point(392, 88);
            this.comboBox_Aout2.Size = new System.Drawing.Size(230, 24);
            this.comboBox_Aout2.SelectedIndexChanged += new System.EventHandler(this.comboBox_Aout2_SelectedIndexChanged);
            this.Controls.Add(this.label_Aout2);
            this.Controls.Add(this.comboBox_Aout2);
            // comboBox_Din1
            this.label_Din1.Name = "label_Din1";
            this.label_Din1.Text = "DIN1";
            this.label_Din1.Location = new System.Drawing.Point(12, 131);
            this.label_Din1.AutoSize = true;
            this.comboBox_Din1.Name = "comboBox_Din1";
            this.comboBox_Din1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Din1.Location = new System.Drawing.Point(72, 128);
            this.comboBox_Din1.Size = new System.Drawing.Size(230, 24);
            this.comboBox_Din1.SelectedIndexChanged += new System.EventHandler(this.comboBox_Din1_SelectedIndexChanged);
            this.Controls.Add(this.label_Din1);
            this.Controls.Add(this.comboBox_Din1);
            // comboBox_Din2
            this.label_Din2.Name = "label_Din2";
            this.label_Din2.Text = "DIN2";
            this.label_Din2.Location = new System.Drawing.Point(332, 131);
            this.label_Din2.AutoSize = true;
            this.comboBox_Din2.Name = "comboBox_Din2";
            this.comboBox_Din2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Din2.Location = new System.Drawing.Point(392, 128);
            this.comboBox_Din2.Size = new System.Drawing.Size(230, 24);
            this.comboBox_Din2.SelectedIndexChanged += new System.EventHandler(this.comboBox_Din2_SelectedIndexChanged);
            this.Controls.Add(this.label_Din2);
            this.Controls.Add(this.comboBox_Din2);
            // comboBox_Dout1
            this.label_Dout1.Name = "label_Dout1";
            this.label_Dout1.Text = "DOUT1";
            this.label_Dout1.Location = new System.Drawing.Point(12, 171);
            this.label_Dout1.AutoSize = true;
            this.comboBox_Dout1.Name = "comboBox_Dout1";
            this.comboBox_Dout1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Dout1.Location = new System.Drawing.Point(72, 168);
            this.comboBox_Dout1.Size = new System.Drawing.Size(230, 24);
            this.comboBox_Dout1.SelectedIndexChanged += new System.EventHandler(this.comboBox_Dout1_SelectedIndexChanged);
            this.Controls.Add(this.label_Dout1);
            this.Controls.Add(this.comboBox_Dout1);
            // comboBox_Dout2
            this.label_Dout2.Name = "label_Dout2";
            this.label_Dout2.Text = "DOUT2";
            this.label_Dout2.Location = new System.Drawing.Point(332, 171);
            this.label_Dout2.AutoSize = true;
            this.comboBox_Dout2.Name = "comboBox_Dout2";
            this.comboBox_Dout2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Dout2.Location = new System.Drawing.Point(392, 168);
            this.comboBox_Dout2.Size = new System.Drawing.Size(230, 24);
            this.comboBox_Dout2.SelectedIndexChanged += new System.EventHandler(this.comboBox_Dout2_SelectedIndexChanged);
            this.Controls.Add(this.label_Dout2);
            this.Controls.Add(this.comboBox_Dout2);
            // label_bytes
            this.label_bytes.Name = "label_bytes";
            this.label_bytes.Location = new System.Drawing.Point(12, 12);
            this.label_bytes.AutoSize = true;
            this.Controls.Add(this.label_bytes);
            // label_Close
            this.label_Close.Name = "label_Close";
            this.label_Close.Text = "Close";
            this.label_Close.Location = new System.Drawing.Point(570, 12);
            this.label_Close.AutoSize = true;
            this.label_Close.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label_Close.Click += new System.EventHandler(this.label_Close_Click);
            this.Controls.Add(this.label_Close);
            // button_Update
            this.button_Update.Name = "button_Update";
            this.button_Update.Text = "Update";
            this.button_Update.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Update.Location = new System.Drawing.Point(502, 216);
            this.button_Update.Size = new System.Drawing.Size(120, 30);
            this.button_Update.Visible = false;
            this.button_Update.Click += new System.EventHandler(this.button_Update_Click);
            this.Controls.Add(this.button_Update);
            // IOControllerApplicationForm
            this.Name = "IOControllerApplicationForm";
            this.Text = "IO controller application";
            this.BackColor = System.Drawing.Color.FromArgb(33, 37, 43);
            this.ForeColor = System.Drawing.Color.White;
            this.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.ClientSize = new System.Drawing.Size(640, 260);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
