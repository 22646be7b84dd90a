namespace DrateDor
{
    partial class Win
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Win));
            this.StatusLabel = new System.Windows.Forms.Label();
            this.serialNoLbl = new System.Windows.Forms.Label();
            this.closeLbl = new System.Windows.Forms.Label();
            this.v33Lbl = new System.Windows.Forms.Label();
            this.v12Lbl = new System.Windows.Forms.Label();
            this.vN12Lbl = new System.Windows.Forms.Label();
            this.v5Lbl = new System.Windows.Forms.Label();
            this.versionLbl = new System.Windows.Forms.Label();
            this.modelLbl = new System.Windows.Forms.Label();
            this.TopHandle = new System.Windows.Forms.Label();
            this.startBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // StatusLabel
            // 
            this.StatusLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.StatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.StatusLabel.Font = new System.Drawing.Font("Verdana", 6.031414F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusLabel.ForeColor = System.Drawing.Color.DeepPink;
            this.StatusLabel.Location = new System.Drawing.Point(89, 393);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StatusLabel.Size = new System.Drawing.Size(148, 31);
            this.StatusLabel.TabIndex = 0;
            this.StatusLabel.Text = "Disconnected";
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // serialNoLbl
            // 
            this.serialNoLbl.AutoSize = true;
            this.serialNoLbl.BackColor = System.Drawing.Color.Transparent;
            this.serialNoLbl.Font = new System.Drawing.Font("Verdana", 6.031414F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.serialNoLbl.ForeColor = System.Drawing.Color.DeepPink;
            this.serialNoLbl.Location = new System.Drawing.Point(324, 397);
            this.serialNoLbl.Name = "serialNoLbl";
            this.serialNoLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.serialNoLbl.Size = new System.Drawing.Size(58, 20);
            this.serialNoLbl.TabIndex = 2;
            this.serialNoLbl.Text = "Serial";
            this.serialNoLbl.Click += new System.EventHandler(this.serialNoLbl_Click);
            // 
            // closeLbl
            // 
            this.closeLbl.AutoSize = true;
            this.closeLbl.BackColor = System.Drawing.Color.Transparent;
            this.closeLbl.ForeColor = System.Drawing.Color.Transparent;
            this.closeLbl.Location = new System.Drawing.Point(615, 6);
            this.closeLbl.Name = "closeLbl";
            this.closeLbl.Size = new System.Drawing.Size(31, 36);
            this.closeLbl.TabIndex = 3;
            this.closeLbl.Text = "_";
            this.closeLbl.Click += new System.EventHandler(this.closeLbl_Click);
            // 
            // v33Lbl
            // 
            this.v33Lbl.AutoSize = true;
            this.v33Lbl.BackColor = System.Drawing.Color.Transparent;
            this.v33Lbl.Font = new System.Drawing.Font("Tahoma", 7.162304F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.v33Lbl.ForeColor = System.Drawing.Color.LimeGreen;
            this.v33Lbl.Location = new System.Drawing.Point(34, 98);
            this.v33Lbl.Name = "v33Lbl";
            this.v33Lbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.v33Lbl.Size = new System.Drawing.Size(21, 24);
            this.v33Lbl.TabIndex = 4;
            this.v33Lbl.Text = "0";
            // 
            // v12Lbl
            // 
            this.v12Lbl.AutoSize = true;
            this.v12Lbl.BackColor = System.Drawing.Color.Transparent;
            this.v12Lbl.Font = new System.Drawing.Font("Tahoma", 7.162304F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.v12Lbl.ForeColor = System.Drawing.Color.LimeGreen;
            this.v12Lbl.Location = new System.Drawing.Point(34, 314);
            this.v12Lbl.Name = "v12Lbl";
            this.v12Lbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.v12Lbl.Size = new System.Drawing.Size(21, 24);
            this.v12Lbl.TabIndex = 5;
            this.v12Lbl.Text = "0";
            // 
            // vN12Lbl
            // 
            this.vN12Lbl.AutoSize = true;
            this.vN12Lbl.BackColor = System.Drawing.Color.Transparent;
            this.vN12Lbl.Font = new System.Drawing.Font("Tahoma", 7.162304F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vN12Lbl.ForeColor = System.Drawing.Color.LimeGreen;
            this.vN12Lbl.Location = new System.Drawing.Point(34, 245);
            this.vN12Lbl.Name = "vN12Lbl";
            this.vN12Lbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.vN12Lbl.Size = new System.Drawing.Size(21, 24);
            this.vN12Lbl.TabIndex = 6;
            this.vN12Lbl.Text = "0";
            // 
            // v5Lbl
            // 
            this.v5Lbl.AutoSize = true;
            this.v5Lbl.BackColor = System.Drawing.Color.Transparent;
            this.v5Lbl.Font = new System.Drawing.Font("Tahoma", 7.162304F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.v5Lbl.ForeColor = System.Drawing.Color.LimeGreen;
            this.v5Lbl.Location = new System.Drawing.Point(34, 172);
            this.v5Lbl.Name = "v5Lbl";
            this.v5Lbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.v5Lbl.Size = new System.Drawing.Size(21, 24);
            this.v5Lbl.TabIndex = 7;
            this.v5Lbl.Text = "0";
            // 
            // versionLbl
            // 
            this.versionLbl.AutoSize = true;
            this.versionLbl.BackColor = System.Drawing.Color.Transparent;
            this.versionLbl.ForeColor = System.Drawing.Color.LimeGreen;
            this.versionLbl.Location = new System.Drawing.Point(472, 208);
            this.versionLbl.Name = "versionLbl";
            this.versionLbl.Size = new System.Drawing.Size(26, 36);
            this.versionLbl.TabIndex = 8;
            this.versionLbl.Text = "-";
            // 
            // modelLbl
            // 
            this.modelLbl.AutoSize = true;
            this.modelLbl.BackColor = System.Drawing.Color.Transparent;
            this.modelLbl.ForeColor = System.Drawing.Color.LimeGreen;
            this.modelLbl.Location = new System.Drawing.Point(472, 172);
            this.modelLbl.Name = "modelLbl";
            this.modelLbl.Size = new System.Drawing.Size(26, 36);
            this.modelLbl.TabIndex = 9;
            this.modelLbl.Text = "-";
            // 
            // TopHandle
            // 
            this.TopHandle.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
            this.TopHandle.BackColor = System.Drawing.Color.Transparent;
            this.TopHandle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TopHandle.Location = new System.Drawing.Point(0, 0);
            this.TopHandle.Margin = new System.Windows.Forms.Padding(0);
            this.TopHandle.Name = "TopHandle";
            this.TopHandle.Size = new System.Drawing.Size(500, 36);
            this.TopHandle.TabIndex = 1000;
            this.TopHandle.Click += new System.EventHandler(this.TopHandle_Click);
            this.TopHandle.DragDrop += new System.Windows.Forms.DragEventHandler(this.TopHandle_DragDrop);
            this.TopHandle.DragEnter += new System.Windows.Forms.DragEventHandler(this.TopHandle_DragEnter);
            // 
            // startBtn
            // 
            this.startBtn.Enabled = false;
            this.startBtn.Font = new System.Drawing.Font("Trebuchet MS", 10.17801F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.startBtn.Location = new System.Drawing.Point(180, 275);
            this.startBtn.Name = "startBtn";
            this.startBtn.Size = new System.Drawing.Size(448, 43);
            this.startBtn.TabIndex = 1001;
            this.startBtn.Text = "Submit";
            this.startBtn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.startBtn.UseVisualStyleBackColor = true;
            this.startBtn.Click += new System.EventHandler(this.startBtn_Click_1);
            // 
            // Win
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(191F, 191F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(655, 460);
            this.ControlBox = false;
            this.Controls.Add(this.startBtn);
            this.Controls.Add(this.TopHandle);
            this.Controls.Add(this.modelLbl);
            this.Controls.Add(this.versionLbl);
            this.Controls.Add(this.v5Lbl);
            this.Controls.Add(this.vN12Lbl);
            this.Controls.Add(this.v12Lbl);
            this.Controls.Add(this.v33Lbl);
            this.Controls.Add(this.closeLbl);
            this.Controls.Add(this.serialNoLbl);
            this.Controls.Add(this.StatusLabel);
            this.Font = new System.Drawing.Font("Tahoma", 10.93194F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Win";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "DrateDor";
            this.Load += new System.EventHandler(this.Win_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.TopHandle_DragEnter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
