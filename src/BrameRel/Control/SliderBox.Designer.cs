using System;

namespace BrameRel.Control
{
    partial class SliderBox
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.NumericUpDown numPos;
        
        /// <summary>
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.numPos = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numPos)).BeginInit();
            this.SuspendLayout();
            // 
            // numPos
            // 
            this.numPos.Location = new System.Drawing.Point(0, 0);
            this.numPos.Name = "numPos";
            this.numPos.Size = new System.Drawing.Size(50, 19);
            this.numPos.TabIndex = 0;
            this.numPos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numPos.ValueChanged += new System.EventHandler(this.numPos_ValueChanged);
            // 
            // SliderBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.numPos);
            this.DoubleBuffered = true;
            this.Name = "SliderBox";
            this.Size = new System.Drawing.Size(131, 19);
            ((System.ComponentModel.ISupportInitialize)(this.numPos)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
