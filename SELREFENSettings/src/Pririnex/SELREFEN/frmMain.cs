/*
 * Shows the wallpaper settings held by a PrideRex object, lets the user edit them, saves them, and
 * can rebuild the wallpaper list from a chosen image folder. The constructor copies each setting
 * from _tc into its control. SaveSettingToConfig checks the three numeric text boxes, copies every
 * control back into _tc, and then has _tc write the config. Each numeric setting is a text box
 * paired with a spinner, and their change events keep the two in step. strOrgPath and _created
 * record whether the chosen folder already has a list, so OK builds one only when the folder has
 * changed since load or since the last build.
 */
namespace Pririnex.SELREFEN {
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Diagnostics;
  using System.IO;

  public class frmMain : System.Windows.Forms.Form {
    /// <summary>
    /// Shared settings object that the constructor reads and SaveSettingToConfig writes. Because it
    /// is a field initializer, it is created from the application folder before the constructor
    /// body runs. frmInfo receives this same instance.
    /// </summary>
    public PrideRex _tc = new PrideRex(Application.StartupPath);

    /// <summary>
    /// Folder the current wallpaper list belongs to: the config value at load, replaced after a
    /// successful list build. OK compares txtPath with it to decide whether a new list is needed.
    /// </summary>
    private string strOrgPath = null;
    /// <summary>
    /// True once a list has been built for the folder in txtPath during this session. Picking a
    /// folder other than strOrgPath sets it back to false.
    /// </summary>
    private bool _created = false;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox grpSetting;
    private System.Windows.Forms.Label lblSpecMax;
    private System.Windows.Forms.Label lblMax;
    private System.Windows.Forms.NumericUpDown nudMax;
    private System.Windows.Forms.TextBox txtMax;
    private System.Windows.Forms.CheckBox chkSubFolder;
    private System.Windows.Forms.Button cmdClose;
    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.Button cmdMakeList;
    private System.Windows.Forms.CheckBox chkShuffle;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.ComboBox cboSize;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.RadioButton rdoAlign_1;
    private System.Windows.Forms.RadioButton rdoAlign_0;
    private System.Windows.Forms.RadioButton rdoAlign_2;
    private System.Windows.Forms.CheckBox chkGetDesktopColor;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.RadioButton rdo4in1_2;
    private System.Windows.Forms.RadioButton rdo4in1_1;
    private System.Windows.Forms.RadioButton rdo4in1_0;
    private System.Windows.Forms.GroupBox groupBox5;
    private System.Windows.Forms.RadioButton rdoMono_2;
    private System.Windows.Forms.RadioButton rdoMono_1;
    private System.Windows.Forms.RadioButton rdoMono_0;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.TrackBar tbBlightness;
    private System.Windows.Forms.Label lblBlightness;
    private System.Windows.Forms.GroupBox groupBox6;
    private System.Windows.Forms.GroupBox groupBox7;
    private System.Windows.Forms.TextBox txtCountDown;
    private System.Windows.Forms.TextBox txtPath;
    private System.Windows.Forms.Label lblPath;
    private System.Windows.Forms.Button cmdRefer;
    private System.Windows.Forms.Button cmdTest;
    private System.Windows.Forms.NumericUpDown nudCountDown;
    private System.Windows.Forms.CheckBox chkPause;
    private System.Windows.Forms.RadioButton rdoInterval_0;
    private System.Windows.Forms.RadioButton rdoInterval_2;
    private System.Windows.Forms.RadioButton rdoInterval_1;
    private System.Windows.Forms.NumericUpDown nudElapsed;
    private System.Windows.Forms.TextBox txtElapsed;
    private System.Windows.Forms.Label lblCountDown;
    private System.Windows.Forms.Label lblElapsed;
    private System.Windows.Forms.Button cmdInfo;
    private System.Windows.Forms.LinkLabel lnkExplorer;
    private System.Windows.Forms.FolderBrowserDialog fbDialog;

    public frmMain(){
      //
      // Windows フォーム デザイナ サポートに必要です。
      //
      InitializeComponent();

      // コンフィグファイル存在チェック
      _tc.GetSettingFromConfig();

      // 設定値の取得
      this.Text += _tc.VersionNo;
      // InitializeComponent and GetSettingFromConfig must both run before this point, since the
      // controls are null before the first and the values read here are loaded by the second.
      txtPath.Text = _tc.TargetPath;              // フォルダ
      strOrgPath = _tc.TargetPath;                // オリジナル
      chkSubFolder.Checked = _tc.SearchSubFolder; // サブフォルダチェック
      chkShuffle.Checked = _tc.ShuffleDAT;        // シャッフルチェック
      // Minimum and Maximum are set before Value because NumericUpDown throws
      // ArgumentOutOfRangeException for a Value outside its current range. Setting Value raises
      // ValueChanged, which writes the number into txtMax.
      nudMax.Minimum = 1;
      nudMax.Maximum = _tc.SpecMaxWallpapers;
      nudMax.Value = _tc.MaxWallpapers;           // 壁紙MAX数
      lblSpecMax.Text = "(1～" + _tc.SpecMaxWallpapers + ")";
      // MaxLength is the digit count of the upper limit, so a limit of 9999 gives 4 and the box
      // accepts at most four characters.
      txtMax.MaxLength = _tc.SpecMaxWallpapers.ToString().Length;

      // A mode outside 0 to 2 matches no case, which leaves the designer default rdoInterval_0
      // checked.
      switch (_tc.IntervalMode) {
      case 0:       // なし
        rdoInterval_0.Checked = true;
        break;

      case 1:       // カウントダウン
        rdoInterval_1.Checked = true;
        break;

      case 2:       // 経過時間
        rdoInterval_2.Checked = true;
        break;
      }
      lblCountDown.Text = "回(" + _tc.SpecMinCountDownInterval + "～" + _tc.SpecMaxCountDownInterval + ")";
      nudCountDown.Minimum = _tc.SpecMinCountDownInterval;
      nudCountDown.Maximum = _tc.SpecMaxCountDownInterval;
      nudCountDown.Value = _tc.CountDownInterval;
      txtCountDown.MaxLength = _tc.SpecMaxCountDownInterval.ToString().Length;
      lblElapsed.Text = "時間(" + _tc.SpecMinElapsedTimeInterval + "～" + _tc.SpecMaxElapsedTimeInterval + ")";
      nudElapsed.Minimum = _tc.SpecMinElapsedTimeInterval;
      nudElapsed.Maximum = _tc.SpecMaxElapsedTimeInterval;
      nudElapsed.Value = _tc.ElapsedTimeInterval;
      txtElapsed.MaxLength = _tc.SpecMaxElapsedTimeInterval.ToString().Length;
      chkPause.Checked = _tc.IsHold;
      // Assigning Checked its current value raises no CheckedChanged, so the handler is called
      // directly to make the colours and text follow the loaded state. The handler ignores sender
      // and e, so passing nulls is fine.
      chkPause_CheckedChanged(null, null);
      // The index selects one of the ten entries of cboSize, 0 to 9. ComboBox throws
      // ArgumentOutOfRangeException for a value outside -1 to 9.
      cboSize.SelectedIndex = _tc.ImageSize;        // 壁紙サイズ
      // A value outside 0 to 2 leaves the designer default rdoAlign_2 checked.
      switch (_tc.ImageAlign) {
      case 0:            // カット
        rdoAlign_0.Checked = true;
        break;

      case 1:            // 拡大・縮小
        rdoAlign_1.Checked = true;
        break;

      case 2:            // 拡大・縮小(比率保持)
        rdoAlign_2.Checked = true;
        break;
      }
      chkGetDesktopColor.Checked = _tc.GetDesktopColor;
      // The slider runs from 1 to 10, each step worth 10 percent. Integer division drops the
      // units, so a stored 75 puts the slider at 7 while the label shows 75%, and saving then
      // writes 70.
      tbBlightness.Value = _tc.Blightness / 10;   // 明るさ
      lblBlightness.Text = _tc.Blightness + "%";
      // A value outside 0 to 2 leaves the designer default rdo4in1_2 checked.
      switch (_tc.Use4in1) {
      case 0:              // 4in1機能なし
        rdo4in1_0.Checked = true;
        break;

      case 1:              // 常にオン
        rdo4in1_1.Checked = true;
        break;

      case 2:              // ランダム
        rdo4in1_2.Checked = true;
        break;
      }
      // A value outside 0 to 2 leaves the designer default rdoMono_2 checked.
      switch (_tc.GrayScale) {
      case 0:              // 退色処理なし
        rdoMono_0.Checked = true;
        break;

      case 1:              // モノクロ
        rdoMono_1.Checked = true;
        break;

      case 2:              // セピア
        rdoMono_2.Checked = true;
        break;
      }

      // This startup check is the only place cmdInfo.Enabled is set; nothing later in the form
      // turns the button back on.
      if (_tc.CurrentImagePath.Equals("")) {
        cmdInfo.Enabled = false;
      }

      // GUIの初期化
      SetGUIStatus();
    }

    /// <summary>
    /// 使用されているリソースに後処理を実行します。
    /// </summary>
    protected override void Dispose(bool disposing){
      // components holds the ToolTip created with it in InitializeComponent, so disposing it
      // releases the tooltip.
      if(disposing){
        if (components != null){
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード
    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent(){
	  this.components = new System.ComponentModel.Container();
	  System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
	  this.grpSetting = new System.Windows.Forms.GroupBox();
	  this.lnkExplorer = new System.Windows.Forms.LinkLabel();
	  this.cmdTest = new System.Windows.Forms.Button();
	  this.cmdRefer = new System.Windows.Forms.Button();
	  this.lblPath = new System.Windows.Forms.Label();
	  this.txtPath = new System.Windows.Forms.TextBox();
	  this.chkShuffle = new System.Windows.Forms.CheckBox();
	  this.lblSpecMax = new System.Windows.Forms.Label();
	  this.lblMax = new System.Windows.Forms.Label();
	  this.nudMax = new System.Windows.Forms.NumericUpDown();
	  this.txtMax = new System.Windows.Forms.TextBox();
	  this.chkSubFolder = new System.Windows.Forms.CheckBox();
	  this.cmdClose = new System.Windows.Forms.Button();
	  this.cmdOK = new System.Windows.Forms.Button();
	  this.groupBox1 = new System.Windows.Forms.GroupBox();
	  this.groupBox4 = new System.Windows.Forms.GroupBox();
	  this.lblBlightness = new System.Windows.Forms.Label();
	  this.tbBlightness = new System.Windows.Forms.TrackBar();
	  this.groupBox5 = new System.Windows.Forms.GroupBox();
	  this.rdoMono_2 = new System.Windows.Forms.RadioButton();
	  this.rdoMono_1 = new System.Windows.Forms.RadioButton();
	  this.rdoMono_0 = new System.Windows.Forms.RadioButton();
	  this.groupBox2 = new System.Windows.Forms.GroupBox();
	  this.rdo4in1_2 = new System.Windows.Forms.RadioButton();
	  this.rdo4in1_1 = new System.Windows.Forms.RadioButton();
	  this.rdo4in1_0 = new System.Windows.Forms.RadioButton();
	  this.groupBox3 = new System.Windows.Forms.GroupBox();
	  this.chkGetDesktopColor = new System.Windows.Forms.CheckBox();
	  this.rdoAlign_2 = new System.Windows.Forms.RadioButton();
	  this.rdoAlign_0 = new System.Windows.Forms.RadioButton();
	  this.rdoAlign_1 = new System.Windows.Forms.RadioButton();
	  this.label1 = new System.Windows.Forms.Label();
	  this.cboSize = new System.Windows.Forms.ComboBox();
	  this.cmdMakeList = new System.Windows.Forms.Button();
	  this.fbDialog = new System.Windows.Forms.FolderBrowserDialog();
	  this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
	  this.chkPause = new System.Windows.Forms.CheckBox();
	  this.groupBox7 = new System.Windows.Forms.GroupBox();
	  this.rdoInterval_0 = new System.Windows.Forms.RadioButton();
	  this.lblCountDown = new System.Windows.Forms.Label();
	  this.lblElapsed = new System.Windows.Forms.Label();
	  this.nudElapsed = new System.Windows.Forms.NumericUpDown();
	  this.txtElapsed = new System.Windows.Forms.TextBox();
	  this.nudCountDown = new System.Windows.Forms.NumericUpDown();
	  this.txtCountDown = new System.Windows.Forms.TextBox();
	  this.rdoInterval_2 = new System.Windows.Forms.RadioButton();
	  this.rdoInterval_1 = new System.Windows.Forms.RadioButton();
	  this.cmdInfo = new System.Windows.Forms.Button();
	  this.groupBox6 = new System.Windows.Forms.GroupBox();
	  this.grpSetting.SuspendLayout();
	  ((System.ComponentModel.ISupportInitialize)(this.nudMax)).BeginInit();
	  this.groupBox1.SuspendLayout();
	  this.groupBox4.SuspendLayout();
	  ((System.ComponentModel.ISupportInitialize)(this.tbBlightness)).BeginInit();
	  this.groupBox5.SuspendLayout();
	  this.groupBox2.SuspendLayout();
	  this.groupBox3.SuspendLayout();
	  this.groupBox7.SuspendLayout();
	  ((System.ComponentModel.ISupportInitialize)(this.nudElapsed)).BeginInit();
	  ((System.ComponentModel.ISupportInitialize)(this.nudCountDown)).BeginInit();
	  this.groupBox6.SuspendLayout();
	  this.SuspendLayout();
	  // 
	  // grpSetting
	  // 
	  this.grpSetting.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lnkExplorer,
            this.cmdTest,
            this.cmdRefer,
            this.lblPath,
            this.txtPath,
            this.chkShuffle,
            this.lblSpecMax,
            this.lblMax,
            this.nudMax,
            this.txtMax,
            this.chkSubFolder});
	  this.grpSetting.ForeColor = System.Drawing.SystemColors.HotTrack;
	  this.grpSetting.Location = new System.Drawing.Point(4, 4);
	  this.grpSetting.Name = "grpSetting";
	  this.grpSetting.Size = new System.Drawing.Size(352, 180);
	  this.grpSetting.TabIndex = 0;
	  this.grpSetting.TabStop = false;
	  this.grpSetting.Text = "壁紙リスト作成時の設定";
	  // 
	  // lnkExplorer
	  // 
	  this.lnkExplorer.Location = new System.Drawing.Point(200, 24);
	  this.lnkExplorer.Name = "lnkExplorer";
	  this.lnkExplorer.Size = new System.Drawing.Size(88, 16);
	  this.lnkExplorer.TabIndex = 17;
	  this.lnkExplorer.TabStop = true;
	  this.lnkExplorer.Text = "エクスプローラ";
	  this.toolTip1.SetToolTip(this.lnkExplorer, "このフォルダをエクスプローラで表示します");
	  this.lnkExplorer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkExplorer_LinkClicked);
	  // 
	  // cmdTest
	  // 
	  this.cmdTest.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
	  this.cmdTest.Location = new System.Drawing.Point(260, 64);
	  this.cmdTest.Name = "cmdTest";
	  this.cmdTest.Size = new System.Drawing.Size(88, 20);
	  this.cmdTest.TabIndex = 16;
	  this.cmdTest.Text = "変更テスト";
	  this.cmdTest.Visible = false;
	  // 
	  // cmdRefer
	  // 
	  this.cmdRefer.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.cmdRefer.Location = new System.Drawing.Point(292, 40);
	  this.cmdRefer.Name = "cmdRefer";
	  this.cmdRefer.Size = new System.Drawing.Size(56, 24);
	  this.cmdRefer.TabIndex = 0;
	  this.cmdRefer.Text = "参照...";
	  this.toolTip1.SetToolTip(this.cmdRefer, "壁紙にしたい画像が入ったフォルダを指定します");
	  this.cmdRefer.Click += new System.EventHandler(this.cmdRefer_Click);
	  // 
	  // lblPath
	  // 
	  this.lblPath.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.lblPath.Location = new System.Drawing.Point(8, 24);
	  this.lblPath.Name = "lblPath";
	  this.lblPath.Size = new System.Drawing.Size(160, 16);
	  this.lblPath.TabIndex = 14;
	  this.lblPath.Text = "画像の入ったフォルダ";
	  // 
	  // txtPath
	  // 
	  this.txtPath.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
	  this.txtPath.Location = new System.Drawing.Point(8, 40);
	  this.txtPath.Name = "txtPath";
	  this.txtPath.ReadOnly = true;
	  this.txtPath.Size = new System.Drawing.Size(280, 22);
	  this.txtPath.TabIndex = 5;
	  this.txtPath.TabStop = false;
	  this.txtPath.Text = "";
	  this.toolTip1.SetToolTip(this.txtPath, "壁紙にしたい画像が入ったフォルダです");
	  // 
	  // chkShuffle
	  // 
	  this.chkShuffle.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.chkShuffle.Location = new System.Drawing.Point(8, 100);
	  this.chkShuffle.Name = "chkShuffle";
	  this.chkShuffle.Size = new System.Drawing.Size(208, 20);
	  this.chkShuffle.TabIndex = 2;
	  this.chkShuffle.Text = "シャッフルする";
	  this.toolTip1.SetToolTip(this.chkShuffle, "壁紙リストを作る時に表示順をシャッフルします");
	  // 
	  // lblSpecMax
	  // 
	  this.lblSpecMax.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.lblSpecMax.Location = new System.Drawing.Point(128, 152);
	  this.lblSpecMax.Name = "lblSpecMax";
	  this.lblSpecMax.Size = new System.Drawing.Size(160, 16);
	  this.lblSpecMax.TabIndex = 6;
	  this.lblSpecMax.Text = "(スペック上限:)";
	  // 
	  // lblMax
	  // 
	  this.lblMax.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.lblMax.Location = new System.Drawing.Point(8, 132);
	  this.lblMax.Name = "lblMax";
	  this.lblMax.Size = new System.Drawing.Size(104, 16);
	  this.lblMax.TabIndex = 3;
	  this.lblMax.Text = "画像数の上限";
	  // 
	  // nudMax
	  // 
	  this.nudMax.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
	  this.nudMax.Location = new System.Drawing.Point(104, 148);
	  this.nudMax.Name = "nudMax";
	  this.nudMax.Size = new System.Drawing.Size(16, 23);
	  this.nudMax.TabIndex = 5;
	  this.nudMax.TabStop = false;
	  this.nudMax.ValueChanged += new System.EventHandler(this.nudMax_ValueChanged);
	  // 
	  // txtMax
	  // 
	  this.txtMax.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
	  this.txtMax.Location = new System.Drawing.Point(8, 148);
	  this.txtMax.Name = "txtMax";
	  this.txtMax.Size = new System.Drawing.Size(96, 23);
	  this.txtMax.TabIndex = 4;
	  this.txtMax.Text = "";
	  this.txtMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
	  this.toolTip1.SetToolTip(this.txtMax, "壁紙候補の画像数の上限を指定します");
	  this.txtMax.WordWrap = false;
	  this.txtMax.TextChanged += new System.EventHandler(this.txtMax_TextChanged);
	  this.txtMax.Enter += new System.EventHandler(this.txtMax_Enter);
	  // 
	  // chkSubFolder
	  // 
	  this.chkSubFolder.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.chkSubFolder.Location = new System.Drawing.Point(8, 76);
	  this.chkSubFolder.Name = "chkSubFolder";
	  this.chkSubFolder.Size = new System.Drawing.Size(232, 20);
	  this.chkSubFolder.TabIndex = 1;
	  this.chkSubFolder.Text = "サブフォルダ内の画像も対象とする";
	  this.toolTip1.SetToolTip(this.chkSubFolder, "指定したフォルダの中に含まれるフォルダも壁紙表示の対象とします");
	  // 
	  // cmdClose
	  // 
	  this.cmdClose.Location = new System.Drawing.Point(456, 336);
	  this.cmdClose.Name = "cmdClose";
	  this.cmdClose.Size = new System.Drawing.Size(88, 24);
	  this.cmdClose.TabIndex = 4;
	  this.cmdClose.Text = "閉じる";
	  this.toolTip1.SetToolTip(this.cmdClose, "編集内容を反映せずに終了します");
	  this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
	  // 
	  // cmdOK
	  // 
	  this.cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
	  this.cmdOK.Location = new System.Drawing.Point(364, 336);
	  this.cmdOK.Name = "cmdOK";
	  this.cmdOK.Size = new System.Drawing.Size(88, 24);
	  this.cmdOK.TabIndex = 3;
	  this.cmdOK.Text = "OK";
	  this.toolTip1.SetToolTip(this.cmdOK, "編集内容を保存します。「画像の入ったフォルダ」を変更した場合は、壁紙リストも作成されます");
	  this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
	  // 
	  // groupBox1
	  // 
	  this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
	  this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.groupBox4,
            this.groupBox5,
            this.groupBox2,
            this.groupBox3,
            this.label1,
            this.cboSize});
	  this.groupBox1.ForeColor = System.Drawing.SystemColors.HotTrack;
	  this.groupBox1.Location = new System.Drawing.Point(364, 4);
	  this.groupBox1.Name = "groupBox1";
	  this.groupBox1.Size = new System.Drawing.Size(352, 316);
	  this.groupBox1.TabIndex = 2;
	  this.groupBox1.TabStop = false;
	  this.groupBox1.Text = "画像表示の設定";
	  // 
	  // groupBox4
	  // 
	  this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblBlightness,
            this.tbBlightness});
	  this.groupBox4.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.groupBox4.Location = new System.Drawing.Point(8, 144);
	  this.groupBox4.Name = "groupBox4";
	  this.groupBox4.Size = new System.Drawing.Size(336, 68);
	  this.groupBox4.TabIndex = 2;
	  this.groupBox4.TabStop = false;
	  this.groupBox4.Text = "明るさ";
	  this.toolTip1.SetToolTip(this.groupBox4, "画像の明るさを指定します");
	  // 
	  // lblBlightness
	  // 
	  this.lblBlightness.Location = new System.Drawing.Point(280, 24);
	  this.lblBlightness.Name = "lblBlightness";
	  this.lblBlightness.Size = new System.Drawing.Size(48, 23);
	  this.lblBlightness.TabIndex = 7;
	  this.lblBlightness.Text = "100%";
	  this.lblBlightness.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
	  // 
	  // tbBlightness
	  // 
	  this.tbBlightness.LargeChange = 1;
	  this.tbBlightness.Location = new System.Drawing.Point(8, 20);
	  this.tbBlightness.Minimum = 1;
	  this.tbBlightness.Name = "tbBlightness";
	  this.tbBlightness.Size = new System.Drawing.Size(264, 45);
	  this.tbBlightness.TabIndex = 0;
	  this.toolTip1.SetToolTip(this.tbBlightness, "画像の明るさを指定します");
	  this.tbBlightness.Value = 10;
	  this.tbBlightness.Scroll += new System.EventHandler(this.tbBlightness_Scroll);
	  // 
	  // groupBox5
	  // 
	  this.groupBox5.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.rdoMono_2,
            this.rdoMono_1,
            this.rdoMono_0});
	  this.groupBox5.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.groupBox5.Location = new System.Drawing.Point(8, 216);
	  this.groupBox5.Name = "groupBox5";
	  this.groupBox5.Size = new System.Drawing.Size(336, 44);
	  this.groupBox5.TabIndex = 3;
	  this.groupBox5.TabStop = false;
	  this.groupBox5.Text = "フィルター効果";
	  this.toolTip1.SetToolTip(this.groupBox5, "画像の退色(色褪せ)を行います");
	  // 
	  // rdoMono_2
	  // 
	  this.rdoMono_2.Checked = true;
	  this.rdoMono_2.Location = new System.Drawing.Point(184, 20);
	  this.rdoMono_2.Name = "rdoMono_2";
	  this.rdoMono_2.Size = new System.Drawing.Size(72, 20);
	  this.rdoMono_2.TabIndex = 2;
	  this.rdoMono_2.TabStop = true;
	  this.rdoMono_2.Text = "セピア";
	  this.toolTip1.SetToolTip(this.rdoMono_2, "セピア化します");
	  // 
	  // rdoMono_1
	  // 
	  this.rdoMono_1.Location = new System.Drawing.Point(104, 20);
	  this.rdoMono_1.Name = "rdoMono_1";
	  this.rdoMono_1.Size = new System.Drawing.Size(80, 20);
	  this.rdoMono_1.TabIndex = 1;
	  this.rdoMono_1.Text = "モノクロ";
	  this.toolTip1.SetToolTip(this.rdoMono_1, "モノクロ化します");
	  // 
	  // rdoMono_0
	  // 
	  this.rdoMono_0.Location = new System.Drawing.Point(8, 20);
	  this.rdoMono_0.Name = "rdoMono_0";
	  this.rdoMono_0.Size = new System.Drawing.Size(96, 20);
	  this.rdoMono_0.TabIndex = 0;
	  this.rdoMono_0.Text = "なし";
	  // 
	  // groupBox2
	  // 
	  this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.rdo4in1_2,
            this.rdo4in1_1,
            this.rdo4in1_0});
	  this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.groupBox2.Location = new System.Drawing.Point(8, 264);
	  this.groupBox2.Name = "groupBox2";
	  this.groupBox2.Size = new System.Drawing.Size(336, 44);
	  this.groupBox2.TabIndex = 4;
	  this.groupBox2.TabStop = false;
	  this.groupBox2.Text = "4 in 1機能";
	  this.toolTip1.SetToolTip(this.groupBox2, "4枚の元画像から1枚の壁紙を作る機能です");
	  // 
	  // rdo4in1_2
	  // 
	  this.rdo4in1_2.Checked = true;
	  this.rdo4in1_2.Location = new System.Drawing.Point(184, 20);
	  this.rdo4in1_2.Name = "rdo4in1_2";
	  this.rdo4in1_2.Size = new System.Drawing.Size(72, 20);
	  this.rdo4in1_2.TabIndex = 2;
	  this.rdo4in1_2.TabStop = true;
	  this.rdo4in1_2.Text = "ランダム";
	  this.toolTip1.SetToolTip(this.rdo4in1_2, "50%の確率で4枚の画像から1枚の壁紙を作ります");
	  // 
	  // rdo4in1_1
	  // 
	  this.rdo4in1_1.Location = new System.Drawing.Point(104, 20);
	  this.rdo4in1_1.Name = "rdo4in1_1";
	  this.rdo4in1_1.Size = new System.Drawing.Size(80, 20);
	  this.rdo4in1_1.TabIndex = 1;
	  this.rdo4in1_1.Text = "常にオン";
	  this.toolTip1.SetToolTip(this.rdo4in1_1, "常に4枚の画像から1枚の壁紙を作ります");
	  // 
	  // rdo4in1_0
	  // 
	  this.rdo4in1_0.Location = new System.Drawing.Point(8, 20);
	  this.rdo4in1_0.Name = "rdo4in1_0";
	  this.rdo4in1_0.Size = new System.Drawing.Size(96, 20);
	  this.rdo4in1_0.TabIndex = 0;
	  this.rdo4in1_0.Text = "利用しない";
	  // 
	  // groupBox3
	  // 
	  this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.chkGetDesktopColor,
            this.rdoAlign_2,
            this.rdoAlign_0,
            this.rdoAlign_1});
	  this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.groupBox3.Location = new System.Drawing.Point(8, 68);
	  this.groupBox3.Name = "groupBox3";
	  this.groupBox3.Size = new System.Drawing.Size(336, 72);
	  this.groupBox3.TabIndex = 1;
	  this.groupBox3.TabStop = false;
	  this.groupBox3.Text = "画像の調整";
	  this.toolTip1.SetToolTip(this.groupBox3, "画像の表示調整を行います");
	  // 
	  // chkGetDesktopColor
	  // 
	  this.chkGetDesktopColor.Location = new System.Drawing.Point(8, 44);
	  this.chkGetDesktopColor.Name = "chkGetDesktopColor";
	  this.chkGetDesktopColor.Size = new System.Drawing.Size(316, 24);
	  this.chkGetDesktopColor.TabIndex = 3;
	  this.chkGetDesktopColor.Text = "無色部分をデスクトップの色にあわせる";
	  this.toolTip1.SetToolTip(this.chkGetDesktopColor, "拡大・縮小(比率保持)指定時に発生する黒色部分をデスクトップ色にあわせます");
	  // 
	  // rdoAlign_2
	  // 
	  this.rdoAlign_2.Checked = true;
	  this.rdoAlign_2.Location = new System.Drawing.Point(160, 16);
	  this.rdoAlign_2.Name = "rdoAlign_2";
	  this.rdoAlign_2.Size = new System.Drawing.Size(168, 20);
	  this.rdoAlign_2.TabIndex = 2;
	  this.rdoAlign_2.TabStop = true;
	  this.rdoAlign_2.Text = "拡大・縮小(比率保持)";
	  this.toolTip1.SetToolTip(this.rdoAlign_2, "画像サイズの比率にあわせる為に、元画像の縦横比を維持して拡大・縮小します");
	  // 
	  // rdoAlign_0
	  // 
	  this.rdoAlign_0.Location = new System.Drawing.Point(8, 16);
	  this.rdoAlign_0.Name = "rdoAlign_0";
	  this.rdoAlign_0.Size = new System.Drawing.Size(56, 20);
	  this.rdoAlign_0.TabIndex = 0;
	  this.rdoAlign_0.Text = "カット";
	  this.toolTip1.SetToolTip(this.rdoAlign_0, "画像サイズの比率にあわせる為に、元画像の領域を切り取ります");
	  // 
	  // rdoAlign_1
	  // 
	  this.rdoAlign_1.Location = new System.Drawing.Point(64, 16);
	  this.rdoAlign_1.Name = "rdoAlign_1";
	  this.rdoAlign_1.Size = new System.Drawing.Size(96, 20);
	  this.rdoAlign_1.TabIndex = 1;
	  this.rdoAlign_1.Text = "拡大・縮小";
	  this.toolTip1.SetToolTip(this.rdoAlign_1, "画像サイズの比率にあわせる為に、元画像を拡大・縮小します");
	  // 
	  // label1
	  // 
	  this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.label1.Location = new System.Drawing.Point(8, 24);
	  this.label1.Name = "label1";
	  this.label1.Size = new System.Drawing.Size(80, 16);
	  this.label1.TabIndex = 1;
	  this.label1.Text = "壁紙サイズ";
	  // 
	  // cboSize
	  // 
	  this.cboSize.AccessibleDescription = "";
	  this.cboSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	  this.cboSize.Items.AddRange(new object[] {
            "元画像の大きさを保持",
            "デスクトップの大きさにあわせる",
            "640×480(VGA)",
            "800×600(SVGA)",
            "1024×768(XGA)",
            "1280×1024(SXGA)",
            "1400×1050(SXGA+)",
            "1600×1200(USXGA)",
            "2048×1536(QXGA)",
            "2560×2048(QSXGA)"});
	  this.cboSize.Location = new System.Drawing.Point(8, 40);
	  this.cboSize.MaxDropDownItems = 10;
	  this.cboSize.Name = "cboSize";
	  this.cboSize.Size = new System.Drawing.Size(336, 23);
	  this.cboSize.TabIndex = 0;
	  this.toolTip1.SetToolTip(this.cboSize, "壁紙の大きさを指定します");
	  // 
	  // cmdMakeList
	  // 
	  this.cmdMakeList.Cursor = System.Windows.Forms.Cursors.Default;
	  this.cmdMakeList.Location = new System.Drawing.Point(584, 336);
	  this.cmdMakeList.Name = "cmdMakeList";
	  this.cmdMakeList.Size = new System.Drawing.Size(132, 24);
	  this.cmdMakeList.TabIndex = 5;
	  this.cmdMakeList.Text = "壁紙リストの作成";
	  this.toolTip1.SetToolTip(this.cmdMakeList, "壁紙リスト(壁紙候補画像一覧)を作成します");
	  this.cmdMakeList.Click += new System.EventHandler(this.cmdMakeList_Click);
	  // 
	  // chkPause
	  // 
	  this.chkPause.Appearance = System.Windows.Forms.Appearance.Button;
	  this.chkPause.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
	  this.chkPause.Checked = true;
	  this.chkPause.CheckState = System.Windows.Forms.CheckState.Checked;
	  this.chkPause.Cursor = System.Windows.Forms.Cursors.Hand;
	  this.chkPause.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
	  this.chkPause.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
	  this.chkPause.ForeColor = System.Drawing.Color.Blue;
	  this.chkPause.Location = new System.Drawing.Point(8, 136);
	  this.chkPause.Name = "chkPause";
	  this.chkPause.Size = new System.Drawing.Size(228, 24);
	  this.chkPause.TabIndex = 1;
	  this.chkPause.Text = "壁紙切替機能動作中";
	  this.chkPause.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
	  this.toolTip1.SetToolTip(this.chkPause, "壁紙切替の一時停止／再開を変更できます。一時停止中はTWCRun.exeを実行しても壁紙が切り替わりません。切替間隔設定も動作しません");
	  this.chkPause.CheckedChanged += new System.EventHandler(this.chkPause_CheckedChanged);
	  // 
	  // groupBox7
	  // 
	  this.groupBox7.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.rdoInterval_0,
            this.lblCountDown,
            this.lblElapsed,
            this.nudElapsed,
            this.txtElapsed,
            this.nudCountDown,
            this.txtCountDown,
            this.rdoInterval_2,
            this.rdoInterval_1});
	  this.groupBox7.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.groupBox7.Location = new System.Drawing.Point(8, 24);
	  this.groupBox7.Name = "groupBox7";
	  this.groupBox7.Size = new System.Drawing.Size(336, 108);
	  this.groupBox7.TabIndex = 0;
	  this.groupBox7.TabStop = false;
	  this.groupBox7.Text = "切替間隔設定";
	  this.toolTip1.SetToolTip(this.groupBox7, "SELREFENRun.exeを実行した時に壁紙を切り替える条件を指定します");
	  // 
	  // rdoInterval_0
	  // 
	  this.rdoInterval_0.Checked = true;
	  this.rdoInterval_0.Location = new System.Drawing.Point(8, 24);
	  this.rdoInterval_0.Name = "rdoInterval_0";
	  this.rdoInterval_0.Size = new System.Drawing.Size(104, 20);
	  this.rdoInterval_0.TabIndex = 0;
	  this.rdoInterval_0.TabStop = true;
	  this.rdoInterval_0.Text = "なし(毎回)";
	  this.toolTip1.SetToolTip(this.rdoInterval_0, "SELREFENRun.exeを実行する度に、壁紙が1回切り替わります");
	  // 
	  // lblCountDown
	  // 
	  this.lblCountDown.Location = new System.Drawing.Point(192, 48);
	  this.lblCountDown.Name = "lblCountDown";
	  this.lblCountDown.Size = new System.Drawing.Size(136, 23);
	  this.lblCountDown.TabIndex = 12;
	  this.lblCountDown.Text = "回(2～99)";
	  this.lblCountDown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	  // 
	  // lblElapsed
	  // 
	  this.lblElapsed.Location = new System.Drawing.Point(192, 76);
	  this.lblElapsed.Name = "lblElapsed";
	  this.lblElapsed.Size = new System.Drawing.Size(136, 23);
	  this.lblElapsed.TabIndex = 9;
	  this.lblElapsed.Text = "時間(1～9999)";
	  this.lblElapsed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	  // 
	  // nudElapsed
	  // 
	  this.nudElapsed.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
	  this.nudElapsed.Location = new System.Drawing.Point(172, 76);
	  this.nudElapsed.Name = "nudElapsed";
	  this.nudElapsed.Size = new System.Drawing.Size(16, 23);
	  this.nudElapsed.TabIndex = 8;
	  this.nudElapsed.TabStop = false;
	  this.nudElapsed.ValueChanged += new System.EventHandler(this.nudElapsed_ValueChanged);
	  // 
	  // txtElapsed
	  // 
	  this.txtElapsed.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
	  this.txtElapsed.Location = new System.Drawing.Point(116, 76);
	  this.txtElapsed.MaxLength = 4;
	  this.txtElapsed.Name = "txtElapsed";
	  this.txtElapsed.Size = new System.Drawing.Size(56, 23);
	  this.txtElapsed.TabIndex = 7;
	  this.txtElapsed.Text = "12";
	  this.txtElapsed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
	  this.toolTip1.SetToolTip(this.txtElapsed, "経過時間を指定します");
	  this.txtElapsed.WordWrap = false;
	  this.txtElapsed.TextChanged += new System.EventHandler(this.txtElapsed_TextChanged);
	  this.txtElapsed.Enter += new System.EventHandler(this.txtElapsed_Enter);
	  // 
	  // nudCountDown
	  // 
	  this.nudCountDown.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
	  this.nudCountDown.Location = new System.Drawing.Point(172, 48);
	  this.nudCountDown.Name = "nudCountDown";
	  this.nudCountDown.Size = new System.Drawing.Size(16, 23);
	  this.nudCountDown.TabIndex = 6;
	  this.nudCountDown.TabStop = false;
	  this.nudCountDown.ValueChanged += new System.EventHandler(this.nudCountDown_ValueChanged);
	  // 
	  // txtCountDown
	  // 
	  this.txtCountDown.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
	  this.txtCountDown.Location = new System.Drawing.Point(116, 48);
	  this.txtCountDown.MaxLength = 2;
	  this.txtCountDown.Name = "txtCountDown";
	  this.txtCountDown.Size = new System.Drawing.Size(56, 23);
	  this.txtCountDown.TabIndex = 4;
	  this.txtCountDown.Text = "2";
	  this.txtCountDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
	  this.toolTip1.SetToolTip(this.txtCountDown, "カウントダウンの回数を指定します");
	  this.txtCountDown.WordWrap = false;
	  this.txtCountDown.TextChanged += new System.EventHandler(this.txtCountDown_TextChanged);
	  this.txtCountDown.Enter += new System.EventHandler(this.txtCountDown_Enter);
	  // 
	  // rdoInterval_2
	  // 
	  this.rdoInterval_2.Location = new System.Drawing.Point(8, 80);
	  this.rdoInterval_2.Name = "rdoInterval_2";
	  this.rdoInterval_2.Size = new System.Drawing.Size(104, 20);
	  this.rdoInterval_2.TabIndex = 2;
	  this.rdoInterval_2.Text = "経過時間";
	  this.toolTip1.SetToolTip(this.rdoInterval_2, "前回壁紙を切り替えた日時から、n時間以上経過後、SELREFENRun.exeを実行すると、壁紙が1回切り替わります");
	  // 
	  // rdoInterval_1
	  // 
	  this.rdoInterval_1.Location = new System.Drawing.Point(8, 52);
	  this.rdoInterval_1.Name = "rdoInterval_1";
	  this.rdoInterval_1.Size = new System.Drawing.Size(104, 20);
	  this.rdoInterval_1.TabIndex = 1;
	  this.rdoInterval_1.Text = "カウントダウン";
	  this.toolTip1.SetToolTip(this.rdoInterval_1, "SELREFENRun.exeをn回実行すると、壁紙が1回切り替わります");
	  // 
	  // cmdInfo
	  // 
	  this.cmdInfo.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
	  this.cmdInfo.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.cmdInfo.Location = new System.Drawing.Point(244, 136);
	  this.cmdInfo.Name = "cmdInfo";
	  this.cmdInfo.Size = new System.Drawing.Size(100, 24);
	  this.cmdInfo.TabIndex = 2;
	  this.cmdInfo.Text = "今の壁紙は？";
	  this.toolTip1.SetToolTip(this.cmdInfo, "現在の壁紙の情報を表示します");
	  this.cmdInfo.Click += new System.EventHandler(this.cmdInfo_Click);
	  // 
	  // groupBox6
	  // 
	  this.groupBox6.BackColor = System.Drawing.SystemColors.Control;
	  this.groupBox6.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.cmdInfo,
            this.chkPause,
            this.groupBox7});
	  this.groupBox6.ForeColor = System.Drawing.SystemColors.HotTrack;
	  this.groupBox6.Location = new System.Drawing.Point(4, 192);
	  this.groupBox6.Name = "groupBox6";
	  this.groupBox6.Size = new System.Drawing.Size(352, 168);
	  this.groupBox6.TabIndex = 1;
	  this.groupBox6.TabStop = false;
	  this.groupBox6.Text = "壁紙切替の設定";
	  // 
	  // frmMain
	  // 
	  this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
	  this.ClientSize = new System.Drawing.Size(722, 364);
	  this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.groupBox6,
            this.groupBox1,
            this.grpSetting,
            this.cmdClose,
            this.cmdOK,
            this.cmdMakeList});
	  this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
	  this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
	  this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
	  this.MaximizeBox = false;
	  this.MaximumSize = new System.Drawing.Size(728, 396);
	  this.MinimizeBox = false;
	  this.MinimumSize = new System.Drawing.Size(728, 396);
	  this.Name = "frmMain";
	  this.Text = "設定 - SELREFEN.NET v";
	  this.Load += new System.EventHandler(this.frmMain_Load);
	  this.grpSetting.ResumeLayout(false);
	  ((System.ComponentModel.ISupportInitialize)(this.nudMax)).EndInit();
	  this.groupBox1.ResumeLayout(false);
	  this.groupBox4.ResumeLayout(false);
	  ((System.ComponentModel.ISupportInitialize)(this.tbBlightness)).EndInit();
	  this.groupBox5.ResumeLayout(false);
	  this.groupBox2.ResumeLayout(false);
	  this.groupBox3.ResumeLayout(false);
	  this.groupBox7.ResumeLayout(false);
	  ((System.ComponentModel.ISupportInitialize)(this.nudElapsed)).EndInit();
	  ((System.ComponentModel.ISupportInitialize)(this.nudCountDown)).EndInit();
	  this.groupBox6.ResumeLayout(false);
	  this.ResumeLayout(false);

	}
	#endregion

	/// <summary>
    /// アプリケーションのメイン エントリ ポイントです。
    /// </summary>
    [STAThread]
    static void Main() {
      // Application.Run keeps the message loop going until the form closes; cmdClose and cmdOK end
      // it through Application.Exit.
      Application.Run(new frmMain());
    }

    /// <summary>
    /// GUIコントロールの制御
    /// </summary>
    private void SetGUIStatus(){
      // Called from the constructor and after every folder pick. A path of only spaces disables OK
      // and list building, but the second check tests for an exactly empty string, so the Explorer
      // link still shows for it.
      string strTarget = txtPath.Text;
      // 壁紙のフォルダ名が入力してない場合はボタンを無効
      if (strTarget.Trim().Length == 0) {
        cmdOK.Enabled = false;
        cmdMakeList.Enabled = false;
      }
      else {
        cmdOK.Enabled = true;
        cmdMakeList.Enabled = true;
      }
      // フォルダ名が入力してない場合はエクスプローラのリンクを無効
      if (txtPath.Text.Equals("")) {
        lnkExplorer.Visible = false;
      }
      else {
        lnkExplorer.Visible = true;
      }
    }

    /// <summary>
    /// コンフィグファイルに値を書き込む
    /// </summary>
    private bool SaveSettingToConfig(){
      // Checks before changing anything, in this order: max count, count-down, elapsed hours. Each
      // value comes from Share.ConvNumeric with -1 as its second argument and is checked against
      // the spec limits in _tc. The first field out of range gets an error box and the focus, and
      // false is returned with _tc untouched.
      int iMax = 0;
      int iCountDown = 0;
      int iElapsed = 0;

      // 最大画像ファイル数の保存
      iMax = Share.ConvNumeric(txtMax.Text, -1);
      if ((iMax < 1) || (iMax > _tc.SpecMaxWallpapers)) {
        // 正しい設定値ではないの場合、エラー処理
        MessageBox.Show(lblMax.Text + "を正しく設定してください。", 
          this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        txtMax.Focus();
        return false;
      }

      // カウントダウン回数の保存
      iCountDown = Share.ConvNumeric(txtCountDown.Text, -1);
      if ((iCountDown < _tc.SpecMinCountDownInterval) || (iCountDown > _tc.SpecMaxCountDownInterval)) {
        // 正しい設定値ではないの場合、エラー処理
        MessageBox.Show("カウントダウン回数を正しく設定してください。", 
          this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        txtCountDown.Focus();
        return false;
      }

      iElapsed = Share.ConvNumeric(txtElapsed.Text, -1);
      if ((iElapsed < _tc.SpecMinElapsedTimeInterval) || (iElapsed > _tc.SpecMaxElapsedTimeInterval)) {
        // 正しい設定値ではないの場合、エラー処理
        MessageBox.Show("経過時間を正しく設定してください。", 
          this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        txtElapsed.Focus();
        return false;
      }

      // Reached only when all three checks passed, so the numbers copied into _tc are in range.
      _tc.MaxWallpapers = iMax;
      _tc.CountDownInterval = iCountDown;
      _tc.ElapsedTimeInterval = iElapsed;
      _tc.TargetPath = txtPath.Text;            // 壁紙の入っているパスをコンフィグファイルに保存
      _tc.SearchSubFolder = chkSubFolder.Checked;
      _tc.ShuffleDAT = chkShuffle.Checked;
      
      // Each radio group is read as a chain whose else branch takes the last value, so if no
      // button is checked the setting becomes 2. The same holds for the groups below.
      if (rdoInterval_0.Checked) {
        _tc.IntervalMode = 0;       // なし
      }
      else if (rdoInterval_1.Checked) {
        _tc.IntervalMode = 1;       // カウントダウン
      }
      else {
        _tc.IntervalMode = 2;       // 経過時間
      }
      // The stored flag is Checked itself; chkPause_CheckedChanged shows checked as running and
      // unchecked as paused.
      _tc.IsHold = chkPause.Checked;
      _tc.ImageSize = cboSize.SelectedIndex;

      if (rdoAlign_0.Checked) {
        _tc.ImageAlign = 0;            // カット
      }
      else if (rdoAlign_1.Checked) {
        _tc.ImageAlign = 1;            // 拡大・縮小
      }
      else {
        _tc.ImageAlign = 2;            // 拡大・縮小(比率保持)
      }
      _tc.GetDesktopColor = chkGetDesktopColor.Checked;
      // Reverses the load scaling: slider 7 is stored as 70.
      _tc.Blightness = tbBlightness.Value * 10;

      if (rdo4in1_0.Checked) {
        _tc.Use4in1 = 0;                 // 4in1機能なし
      }
      else if (rdo4in1_1.Checked) {
        _tc.Use4in1 = 1;                 // 常にオン
      }
      else {
        _tc.Use4in1 = 2;                 // ランダム
      }
      if (rdoMono_0.Checked) {
        _tc.GrayScale = 0;             // 退色処理なし
      }
      else if (rdoMono_1.Checked) {
        _tc.GrayScale = 1;             // モノクロ
      }
      else {
        _tc.GrayScale = 2;             // セピア
      }
      // Callers get false both for a rejected field and for a failed write. A rejected field
      // therefore shows its own error box followed by the callers' save-failed box.
      return _tc.SaveSettingToConfig();
    }

    /// <summary>
    /// 壁紙のパスをダイアログで指定する
    /// </summary>
    private void cmdRefer_Click(object sender, System.EventArgs e){
      // The dialog opens at the current folder. The ShowDialog result is not checked, so after
      // Cancel SelectedPath still holds this preset and txtPath keeps its folder.
      fbDialog.SelectedPath = txtPath.Text;
      fbDialog.ShowNewFolderButton = false;
      fbDialog.Description = "壁紙にしたい画像が含まれるフォルダを選択してください。";
      fbDialog.ShowDialog(this);
      
      txtPath.Text = fbDialog.SelectedPath;
      // An empty SelectedPath leaves txtPath empty, and SetGUIStatus below then disables OK and
      // list building.
      if (txtPath.Text.Length > 0) {
        // A trailing separator (a backslash on Windows) is added so the path takes one form, as in C:\Pics becoming
        // C:\Pics\. This lets the comparison with strOrgPath match, and lets GetDirectoryName in
        // lnkExplorer_LinkClicked return the folder itself.
        if (!txtPath.Text.Substring(txtPath.Text.Length - 1).Equals(Path.DirectorySeparatorChar.ToString())) {
          txtPath.Text += Path.DirectorySeparatorChar;
        }
        // Picking a folder other than the listed one clears _created, so OK builds a new list.
        // Picking strOrgPath again leaves _created as it was.
        if(strOrgPath != txtPath.Text) {
          _created = false;
        }
      }

      // 選択された結果、変更になったかどうか
      // サブルーチン実行
      SetGUIStatus();
    }
    /// <summary>
    /// 閉じるボタン
    /// </summary>
    private void cmdClose_Click(object sender, System.EventArgs e){
      // Exits without calling SaveSettingToConfig, so edits never reach the config file.
      Application.Exit();
    }

    /// <summary>
    /// OKボタン
    /// </summary>
    private void cmdOK_Click(object sender, System.EventArgs e){
      DialogResult drValue;

      // A list is needed only when the folder differs from the one loaded or last listed and no
      // list has been built for it. Answering No returns and leaves the form open.
      if((strOrgPath != txtPath.Text) && (!_created)){  // 設定値フォルダに変更がある場合
        // [はい]ボタン以外は処理をしない（終了のならない）ので...
        drValue = MessageBox.Show("壁紙リストを作成します。よろしいですか？", 
          this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if(drValue != DialogResult.Yes) {
          return;
        }
        // The current image number and change date are reset in _tc ahead of the save call below.
        _tc.CurrentImageNo = -1;
        _tc.ChangedDate = "";
      }    
    
      // コンフィグファイルに設定値を保存する
      if(! SaveSettingToConfig()) {
        // 正しい設定値ではないの場合、エラー処理
        MessageBox.Show("設定値の保存に失敗しました。", 
          this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      this.Cursor = Cursors.WaitCursor;
      this.Refresh();

      // Same test as above, and nothing in between changes either field, so the list is built only
      // in the case the user confirmed.
      if((strOrgPath != txtPath.Text) && (!_created)){  // 画像フォルダ指定が変更になっている場合のみ
        // 壁紙リスト作成実行
        if (! _tc.SaveSettingToDAT()) {
          this.Cursor = Cursors.Default;
          MessageBox.Show("壁紙リストの作成に失敗しました。以下の原因が考えられます。\n・フォルダ名が正しくない\n・壁紙にできる画像ファイルが含まれていない",
                          this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
      }
      _created = true;
      this.Cursor = Cursors.Default;

      Application.Exit();
    }

    /// <summary>
    /// 壁紙リストの作成ボタン
    /// </summary>
    private void cmdMakeList_Click(object sender, System.EventArgs e) {
      // Unlike OK, this always asks and rebuilds, whether or not the folder changed.
      DialogResult  drValue;

      // 確認メッセージ表示
      drValue = MessageBox.Show("壁紙リストを作成します。よろしいですか？", 
                                this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
      if(drValue != DialogResult.Yes) {
        return;
      }
      // The reset comes before the checks, so if a field is rejected these two values stay reset
      // in _tc without being saved.
      _tc.CurrentImageNo = -1;
      _tc.ChangedDate = "";

      // コンフィグファイルに設定値を保存する
      if (! SaveSettingToConfig()) {
        // 正しい設定値ではないの場合、エラー処理
        MessageBox.Show("設定値の保存に失敗しました。", 
                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      this.Cursor = Cursors.WaitCursor;
      this.Refresh();

      // 壁紙リスト作成実行
      if (! _tc.SaveSettingToDAT()) {
        MessageBox.Show("壁紙リストの作成に失敗しました。以下の原因が考えられます。\n・フォルダ名が正しくない\n・壁紙にできる画像ファイルが含まれていない",
                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
          this.Cursor = Cursors.Default;
        return;
      }
      // Marks the list as built for the current folder, so OK will not ask to build it again, and
      // makes that folder the one a later pick is compared with.
      _created = true;
      strOrgPath = txtPath.Text;
      this.Cursor = Cursors.Default;
      MessageBox.Show("作成しました。", 
                      this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// (テスト用)壁紙変更ボタン
    /// </summary>
    private void cmdTest_Click(object sender, System.EventArgs e) {
      _tc.RunWallpaperMode();
    }

    /// <summary>
    /// 明るさ用のスライダーの移動イベント
    /// </summary>
    private void tbBlightness_Scroll(object sender, System.EventArgs e) {
      // Keeps the label in the units the value is saved in: slider 4 shows 40%.
      lblBlightness.Text = (tbBlightness.Value * 10) + "%";
    }

    /// <summary>
    /// フォーカスが取れた時に内容全選択を適用する
    /// </summary>
    private void txtMax_Enter(object sender, System.EventArgs e) {
      // Selecting all on focus lets a typed number replace the old one instead of joining it.
      txtMax.SelectAll();
    }

    /// <summary>
    /// フォーカスが取れた時に内容全選択を適用する
    /// </summary>
    private void txtCountDown_Enter(object sender, System.EventArgs e) {
      txtCountDown.SelectAll();
    }

    /// <summary>
    /// フォーカスが取れた時に内容全選択を適用する
    /// </summary>
    private void txtElapsed_Enter(object sender, System.EventArgs e) {
      txtElapsed.SelectAll();
    }

    /// <summary>
    /// フォームロード後の初期処理
    /// </summary>
    private void frmMain_Load(object sender, System.EventArgs e) {
    }

    /// <summary>
    /// アップダウンコントロールとの連動
    /// </summary>
    private void nudMax_ValueChanged(object sender, System.EventArgs e) {
      // One half of a two-way link: the spinner writes its value into the text box, and
      // txtMax_TextChanged writes accepted text back. The exchange stops because NumericUpDown
      // raises ValueChanged only when Value actually changes.
      txtMax.Text = nudMax.Value.ToString();
    }

    /// <summary>
    /// アップダウンコントロールとの連動
    /// </summary>
    private void nudCountDown_ValueChanged(object sender, System.EventArgs e) {
      txtCountDown.Text = nudCountDown.Value.ToString();
    }

    /// <summary>
    /// アップダウンコントロールとの連動
    /// </summary>
    private void nudElapsed_ValueChanged(object sender, System.EventArgs e) {
      txtElapsed.Text = nudElapsed.Value.ToString();
    }

    /// <summary>
    /// テキストが変更された時のみ（アップダウンコントロールとの連動）
    /// 上限値クリアのためイベントを分離した
    /// </summary>
    private void txtMax_TextChanged(object sender, System.EventArgs e) {
      // Only text that Share.IsValidNumeric accepts for the spinner's own range is pushed into it.
      // Other text stays in the box for SaveSettingToConfig to reject, and the spinner keeps its
      // last value.
      if (Share.IsValidNumeric(txtMax.Text, nudMax.Minimum, nudMax.Maximum)) {
        nudMax.Value = decimal.Parse(txtMax.Text);
      }
    }

    /// <summary>
    /// テキストが変更された時のみ（アップダウンコントロールとの連動）
    /// 上限値クリアのためイベントを分離した
    /// </summary>
    private void txtCountDown_TextChanged(object sender, System.EventArgs e) {
      // Same link as txtMax_TextChanged, bounded by the count-down spinner's range.
      if (Share.IsValidNumeric(txtCountDown.Text, nudCountDown.Minimum, nudCountDown.Maximum)) {
        nudCountDown.Value = decimal.Parse(txtCountDown.Text);
      }
    }

    /// <summary>
    /// テキストが変更された時のみ（アップダウンコントロールとの連動）
    /// 上限値クリアのためイベントを分離した
    /// </summary>
    private void txtElapsed_TextChanged(object sender, System.EventArgs e) {
      // Same link as txtMax_TextChanged, bounded by the elapsed-hours spinner's range.
      if (Share.IsValidNumeric(txtElapsed.Text, nudElapsed.Minimum, nudElapsed.Maximum)) {
        nudElapsed.Value = decimal.Parse(txtElapsed.Text);
      }
    }

    /// <summary>
    /// チェックボックスの状態が変わった際のイベント
    /// 表示内容を丸々変更したくないので、背景色・フォントの色・テキストのみ変更する
    /// </summary>
    private void chkPause_CheckedChanged(object sender, System.EventArgs e) {
      // Checked is shown as running, blue on light green; unchecked as paused, red on light
      // yellow. The checked look matches what the designer sets, so the startup state agrees
      // either way.
      if (chkPause.Checked) {
        chkPause.ForeColor = Color.Blue;
        chkPause.BackColor = Color.FromArgb(192, 255, 192);
        chkPause.Text = "壁紙切替機能動作中";
      }
      else {
        chkPause.ForeColor = Color.Red;
        chkPause.BackColor = Color.LightYellow;
        chkPause.Text = "壁紙切替機能一時停止中";
      }
    }

    /// <summary>
    /// 今の壁紙は？ボタン
    /// </summary>
    private void cmdInfo_Click(object sender, System.EventArgs e) {
      // The dialog gets the same PrideRex instance. A form shown with ShowDialog is not disposed
      // when it closes, hence the explicit Dispose.
      frmInfo dlg = new frmInfo(_tc);
      dlg.ShowDialog(this);
      dlg.Dispose();
    }

    /// <summary>
    /// 壁紙の設定フォルダをエクスプローラで開く
    /// </summary>
    private void lnkExplorer_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
      Process p = new Process();
      p.StartInfo.FileName = "explorer.exe";
      // The path is quoted so that a folder name containing spaces reaches Explorer as one
      // argument.
      p.StartInfo.Arguments = "\"" + System.IO.Path.GetDirectoryName(txtPath.Text) + "\"";
      p.Start();
      // Dispose frees only this Process object; the Explorer window it started stays open.
      p.Dispose();
    }

  }

}
