/*
 * Shows a fixed-size dialog with the current wallpaper's picture path, attributes, four-in-one
 * flag and change date. All of them are read once from the PrideRex passed to the constructor, and
 * nothing refreshes them afterwards.
 */
namespace Pririnex.SELREFEN {
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// 今の壁紙の情報を表示するダイアログ
  /// </summary>
  public class frmInfo : System.Windows.Forms.Form {
    private System.Windows.Forms.Label lblPathTitle;
    private System.Windows.Forms.TextBox txtPath;
    private System.Windows.Forms.Label lblAttrTitle;
    private System.Windows.Forms.Label lblAttr;
    private System.Windows.Forms.Label lbl4in1Title;
    private System.Windows.Forms.Label lbl4in1;
    private System.Windows.Forms.Label lblDateTitle;
    private System.Windows.Forms.Label lblDate;
    private System.Windows.Forms.Button cmdClose;

    public frmInfo(PrideRex tc){
      InitializeComponent();

      // 現在の壁紙の情報を表示
      txtPath.Text = tc.CurrentImagePath;         // 画像ファイル
      // An empty attribute string shows as なし instead of a blank label.
      lblAttr.Text = tc.CurrentImageAttr.Equals("") ? "なし" : tc.CurrentImageAttr;  // 属性
      lbl4in1.Text = tc.CurrentImageIs4in1 ? "はい" : "いいえ";   // 4 in 1
      lblDate.Text = tc.ChangedDate;              // 変更日時
    }

    #region Windows フォーム デザイナで生成されたコード
    /// <summary>
    /// The close button is both AcceptButton and CancelButton, so Enter and Esc both close the
    /// dialog with DialogResult.OK.
    /// </summary>
    private void InitializeComponent(){
	  this.lblPathTitle = new System.Windows.Forms.Label();
	  this.txtPath = new System.Windows.Forms.TextBox();
	  this.lblAttrTitle = new System.Windows.Forms.Label();
	  this.lblAttr = new System.Windows.Forms.Label();
	  this.lbl4in1Title = new System.Windows.Forms.Label();
	  this.lbl4in1 = new System.Windows.Forms.Label();
	  this.lblDateTitle = new System.Windows.Forms.Label();
	  this.lblDate = new System.Windows.Forms.Label();
	  this.cmdClose = new System.Windows.Forms.Button();
	  this.SuspendLayout();
	  // 
	  // lblPathTitle
	  // 
	  this.lblPathTitle.Location = new System.Drawing.Point(8, 12);
	  this.lblPathTitle.Name = "lblPathTitle";
	  this.lblPathTitle.Size = new System.Drawing.Size(100, 20);
	  this.lblPathTitle.Text = "画像ファイル";
	  // 
	  // txtPath
	  // 
	  this.txtPath.Location = new System.Drawing.Point(112, 8);
	  this.txtPath.Name = "txtPath";
	  this.txtPath.ReadOnly = true;
	  this.txtPath.Size = new System.Drawing.Size(360, 22);
	  this.txtPath.TabStop = false;
	  // 
	  // lblAttrTitle
	  // 
	  this.lblAttrTitle.Location = new System.Drawing.Point(8, 44);
	  this.lblAttrTitle.Name = "lblAttrTitle";
	  this.lblAttrTitle.Size = new System.Drawing.Size(100, 20);
	  this.lblAttrTitle.Text = "属性";
	  // 
	  // lblAttr
	  // 
	  this.lblAttr.Location = new System.Drawing.Point(112, 44);
	  this.lblAttr.Name = "lblAttr";
	  this.lblAttr.Size = new System.Drawing.Size(360, 20);
	  // 
	  // lbl4in1Title
	  // 
	  this.lbl4in1Title.Location = new System.Drawing.Point(8, 72);
	  this.lbl4in1Title.Name = "lbl4in1Title";
	  this.lbl4in1Title.Size = new System.Drawing.Size(100, 20);
	  this.lbl4in1Title.Text = "4 in 1";
	  // 
	  // lbl4in1
	  // 
	  this.lbl4in1.Location = new System.Drawing.Point(112, 72);
	  this.lbl4in1.Name = "lbl4in1";
	  this.lbl4in1.Size = new System.Drawing.Size(360, 20);
	  // 
	  // lblDateTitle
	  // 
	  this.lblDateTitle.Location = new System.Drawing.Point(8, 100);
	  this.lblDateTitle.Name = "lblDateTitle";
	  this.lblDateTitle.Size = new System.Drawing.Size(100, 20);
	  this.lblDateTitle.Text = "変更日時";
	  // 
	  // lblDate
	  // 
	  this.lblDate.Location = new System.Drawing.Point(112, 100);
	  this.lblDate.Name = "lblDate";
	  this.lblDate.Size = new System.Drawing.Size(360, 20);
	  // 
	  // cmdClose
	  // 
	  this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.OK;
	  this.cmdClose.Location = new System.Drawing.Point(384, 132);
	  this.cmdClose.Name = "cmdClose";
	  this.cmdClose.Size = new System.Drawing.Size(88, 24);
	  this.cmdClose.TabIndex = 0;
	  this.cmdClose.Text = "閉じる";
	  // 
	  // frmInfo
	  // 
	  this.AcceptButton = this.cmdClose;
	  this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
	  this.CancelButton = this.cmdClose;
	  this.ClientSize = new System.Drawing.Size(480, 164);
	  this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblPathTitle,
            this.txtPath,
            this.lblAttrTitle,
            this.lblAttr,
            this.lbl4in1Title,
            this.lbl4in1,
            this.lblDateTitle,
            this.lblDate,
            this.cmdClose});
	  this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
	  this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	  this.MaximizeBox = false;
	  this.MinimizeBox = false;
	  this.Name = "frmInfo";
	  this.ShowInTaskbar = false;
	  this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
	  this.Text = "今の壁紙";
	  this.ResumeLayout(false);

	}
	#endregion
  }
}
