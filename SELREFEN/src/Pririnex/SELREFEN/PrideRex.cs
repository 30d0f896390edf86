/*
 * Keeps a wallpaper changer's options and position in a per-user XML config, builds a list file of
 * picture paths, and sets the desktop wallpaper from that list. The constructor fixes the per-user
 * paths of the config, the list file and a temporary BMP. RunWallpaperMode loads the config and
 * uses the interval mode to decide whether a change is due. It then takes the next line, or four
 * lines, from the list file and saves the advanced position and time back. Each picture is drawn
 * into a new bitmap at the screen size or a fixed resolution, with alignment, background colour,
 * brightness and greyscale, then saved as the temporary BMP and passed to SystemParametersInfo.
 * The *Wk fields hold the drawing options for the picture in progress: they start as the config
 * values, and per-line attributes override them.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Pririnex.SELREFEN
{
    /// <summary>
    /// Each instance is bound by its constructor to one user's set of files; the option and
    /// position properties hold loaded values only after GetSettingFromConfig has run.
    /// </summary>
    public class PrideRex
    {
        // プロフィール
        private const int SPI_SETDESKWALLPAPER = 0x14;
        private const int SPIF_UPDATEINIFILE   = 0x01;
        private const int SPIF_SENDWININICHANGE = 0x02;

        /// <summary>
        /// Written as ConfigVersion on every save; on reading, the file's value is kept in _version
        /// without being compared to this one.
        /// </summary>
        private const string CONFIG_VERSION_NO = "0.81";

        // デフォルト・パラメータ
        private const int MAX_WALLPAPERS_DEFAULT = 9999999;

        // XML項目
        private const string SECTION_COMMON            = "Common";
        private const string ENTRY_PATH                = "TargetPath";
        private const string ENTRY_SUBFOLDER           = "SearchSubFolder";
        private const string ENTRY_SHUFFLEDAT          = "ShuffleDAT";
        private const string ENTRY_MAXWALLPAPERS       = "MaxWallpapers";
        private const string ENTRY_INTERVALMODE        = "IntervalMode";
        private const string ENTRY_COUNTDOWNINTERVAL   = "CountDownInterval";
        private const string ENTRY_ELAPSEDINTERVAL     = "ElapsedTimeInterval";
        private const string ENTRY_BOOTINTERVAL        = "BootTimeInterval"; //0.75version で追加
        private const string ENTRY_HOLD                = "Hold";
        private const string ENTRY_IMAGESIZE           = "ImageSize";
        private const string ENTRY_IMAGEALIGN          = "ImageAlign";
        private const string ENTRY_GETDESKTOPCOLOR     = "GetDesktopColor";
        private const string ENTRY_BLIGHTNESS          = "Blightness"; //0.72version で追加
        private const string ENTRY_GRAY                = "GrayScale";  //0.7version で追加 0.80で移行
        private const string ENTRY_USE4IN1             = "Use4in1";    //0.80version で移行
        private const string ENTRY_CONFIGVERSION       = "ConfigVersion";
        private const string ENTRY_CURNO               = "CurrentImageNo";
        private const string ENTRY_CHANGEDDATE         = "ChangedDate";
        private const string ENTRY_CURCOUNTDOWN        = "CurrentCountDown";
        private const string ENTRY_CURPATH             = "CurrentImagePath";
        private const string ENTRY_CURATTR             = "CurrentImageAttr";
        private const string ENTRY_CURIS4IN1           = "CurrentImageIs4in1";

        // 各動作情報
        private string  _targetPath;
        private bool    _searchSubFolder;
        private bool    _shuffleDAT;
        private int     _maxWallpapers;
        private int     _intervalMode;
        private int     _countDownInterval;
        private int     _elapsedTimeInterval;
        private int     _bootTimeInterval;    //0.75version
        private bool    _hold;
        private int     _imageSize;
        private int     _imageAlign;
        private bool    _getDesktopColor;
        /// <summary>
        /// Held as the config value times ten, so a stored 7 is held as 70, which
        /// GetBlightnessSetting divides by 100 to get a colour factor.
        /// </summary>
        private int     _blightness;   //0.72version
        private int     _grayscale;    //0.7version    // 0:無効 1:弱い 2:強い
		/// <summary>
		/// Working copies used while drawing: GetSettingFromConfig sets them to the config values,
		/// and the attribute keys S, A, D, B and G read in ConvertPicture override them for one
		/// picture.
		/// </summary>
		private int     _imageSizeWk;
		private int     _imageAlignWk;
		private bool    _getDesktopColorWk;
		private int     _blightnessWk;
		private int     _grayscaleWk;
        private int     _use4in1;      //0.80version   // 0:OFF 1:ON 2:AUTO
        private string  _version;
        /// <summary>
        /// Zero-based line of the list file shown last; -1 means the next step starts from the
        /// first line.
        /// </summary>
        private int     _currentImageNo;
        /// <summary>
        /// Time of the last change as DateTime.ToString text; elapsed-time mode reads it back with
        /// DateTime.Parse.
        /// </summary>
        private string  _changedDate;
        private int     _currentCountDown;
        private string  _currentImagePath;
        private string  _currentImageAttr;
        private bool    _currentImageIs4in1;

        /// <summary>
        /// The @ in each name stands for the user name; the constructor adds the folder in front
        /// and puts the name in place of @.
        /// </summary>
        private string _iniFile = "SELREFEN_@.Config";
        private string _datFile = "SELREFEN_@.DAT";
        private string _tmpWallpaperFile = "SELREFEN_@.BMP";
        
        // 設定ファイルインスタンス
        private XMLConfig _im;

        // Windows API
        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern int SystemParametersInfo ( int uAction , int uParam , string lpvParam , int fuWinIni ) ;
        [DllImport("advapi32", CharSet = CharSet.Auto)]
        private static extern bool GetUserName ( string lpBuffer,ref int nSize ) ;
        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern int GetDesktopWindow();
        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern int GetWindowRect(int hWnd, ref RECT lpRect);
        /// <summary>
        /// Laid out like the Win32 RECT used by GetWindowRect: four ints in left, top, right,
        /// bottom order.
        /// </summary>
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        };

		//------------------------------------------------------------------------------
		// 各動作情報アクセサ

		public string TargetPath
		{
			get { return _targetPath; }
			set { _targetPath = value; }
		}

		public bool SearchSubFolder
		{
			get { return _searchSubFolder; }
			set { _searchSubFolder = value; }
		}

		public bool ShuffleDAT
		{
			get { return _shuffleDAT; }
			set { _shuffleDAT = value; }
		}

		public int MaxWallpapers
		{
			get { return _maxWallpapers; }
			set { _maxWallpapers = value; }
		}

		/// <summary>
		/// Fixed limits; GetSettingFromConfig passes them to Share.ConvNumeric when it loads the
		/// matching entries.
		/// </summary>
		public int SpecMaxWallpapers
		{
			get { return MAX_WALLPAPERS_DEFAULT; }
		}

		public int IntervalMode
		{
			get { return _intervalMode; }
			set { _intervalMode = value; }
		}

		public int CountDownInterval
		{
			get { return _countDownInterval; }
			set { _countDownInterval = value; }
		}

		public int SpecMinCountDownInterval
		{
			get { return 2; }
		}

		public int SpecMaxCountDownInterval
		{
			get { return 99; }
		}

		public int ElapsedTimeInterval
		{
			get { return _elapsedTimeInterval; }
			set { _elapsedTimeInterval = value; }
		}

		public int SpecMinElapsedTimeInterval
		{
			get { return 1; }
		}

		public int SpecMaxElapsedTimeInterval
		{
			get { return 9999; }
		}

        public int BootTimeInterval 	//0.75version
        {
            get { return _bootTimeInterval; }
            set { _bootTimeInterval = value; }
        }

        public int SpecMinBootTimeInterval 	//0.75version
        {
            get { return 1; }
        }

        public int SpecMaxBootTimeInterval  //0.75version
        {
            get { return 9999; }
        }

		public bool IsHold
		{
			get { return _hold; }
			set { _hold = value; }
		}

		public int ImageSize
		{
			get { return _imageSize; }
			set { _imageSize = value; }
		}

		public int ImageAlign
		{
			get { return _imageAlign; }
			set { _imageAlign = value; }
		}

		public bool GetDesktopColor
		{
			get { return _getDesktopColor; }
			set { _getDesktopColor = value; }
		}

		public int Blightness //0.72version
		{
			get { return _blightness; }
			set { _blightness = value; }
		}

        public int Use4in1 //0.80version
        {
			get { return _use4in1; }
			set { _use4in1 = value; }
		}

        public int GrayScale	//0.7version
		{
			get { return _grayscale; }
			set { _grayscale = value; }
		}

        public string VersionNo
		{
			get { return CONFIG_VERSION_NO; }
		}

		public int CurrentImageNo
		{
			get { return _currentImageNo; }
			set { _currentImageNo = value; }
		}

		public string ChangedDate
		{
			get { return _changedDate; }
			set { _changedDate = value; }
		}

		public int CurrentCountDown
		{
			get { return _currentCountDown; }
			set { _currentCountDown = value; }
		}

		/// <summary>
		/// Read-only from outside: set by ChangeWallpaper after a successful conversion and by
		/// loading the config.
		/// </summary>
		public string CurrentImagePath
		{
			get { return _currentImagePath; }
		}

		public string CurrentImageAttr
		{
			get { return _currentImageAttr; }
		}

		public bool CurrentImageIs4in1
		{
			get { return _currentImageIs4in1; }
		}

		public string TempWallpaperFilename
		{
			get { return _tmpWallpaperFile; }
		}

		public string INIFilename
		{
			get { return _iniFile; }
            set { _iniFile = value; }
		}

		public string DATFilename
		{
			get { return _datFile; }
            set { _datFile = value; }
		}

		//------------------------------------------------------------------------------
        // コンストラクタ
        //コンストラクタ (Win95対策)
        public PrideRex(string applicationPath)
        {
            // An empty user name becomes $, so the @ in the file names is never replaced by
            // nothing.
            string userName = System.Environment.UserName;
            if(userName.Equals(""))
            {
                userName = "$";
            }

            Share.OSVer ver = Share.GetOSVer();
            // On WinNT, 2000 and XP, files go to the user's Personal shell folder under SELREFEN.NET.
            // On other systems the passed application path is kept.
            switch(ver)
            {
            case Share.OSVer.WinNT:
            case Share.OSVer.Win2000:
            case Share.OSVer.WinXP:
                string regPath = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
                // The Personal value from the registry is used as read, and SELREFEN.NET is
                // created under it when File.Exists reports nothing at that path.
                applicationPath = Share.GetFromReg(regPath, "Personal") + @"\SELREFEN.NET";
                if (!File.Exists(applicationPath))
                  Directory.CreateDirectory(applicationPath);
                break;
            case Share.OSVer.Win98:
            case Share.OSVer.WinMe:
                break;
            default:
                break;
            }

            // A trailing directory separator is added so that the file names join to the folder path.
            if(!applicationPath.Equals("") && !(applicationPath.Substring(applicationPath.Length - 1).Equals(Path.DirectorySeparatorChar.ToString())))
            {
                applicationPath = applicationPath + Path.DirectorySeparatorChar;
            }
            // With folder C:\Docs\SELREFEN.NET\ and user name user1, the config becomes
            // C:\Docs\SELREFEN.NET\SELREFEN_user1.Config; an empty path leaves all three names
            // relative to the current directory.
            _iniFile = applicationPath + _iniFile;
            _datFile = applicationPath + _datFile;
            _tmpWallpaperFile = applicationPath + _tmpWallpaperFile;

            _iniFile = _iniFile.Replace("@", userName);
            _datFile = _datFile.Replace("@", userName);
            _tmpWallpaperFile = _tmpWallpaperFile.Replace("@", userName);
            // XMLConfig is bound to the final config path here, so setting INIFilename later does
            // not change where settings are read or saved.
            _im = new XMLConfig(_iniFile);
        }

	/// <summary>
	/// Private, so every instance goes through the folder and user-name setup above.
	/// </summary>
	private PrideRex()
	{
	}   

		//------------------------------------------------------------------------------
		// 設定ファイル入出力
		public bool GetSettingFromConfig()
		{
			// The result is false only when TargetPath is empty, but every other field is still
			// loaded, so the rest of the state can be used.
			bool rtn = true;
			NameValueCollection wk = _im.GetSettings();

			_targetPath = Share.ToStr(wk.Get(ENTRY_PATH));
			if (_targetPath.Length == 0)
			{
				rtn = false;
			}

			_searchSubFolder = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_SUBFOLDER)), 1) == 1;
			_shuffleDAT = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_SHUFFLEDAT)), 1) == 1;
			_maxWallpapers = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_MAXWALLPAPERS)), 1, MAX_WALLPAPERS_DEFAULT, MAX_WALLPAPERS_DEFAULT);
			_intervalMode = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_INTERVALMODE)), 0, 3, 0);
			_countDownInterval = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_COUNTDOWNINTERVAL)), SpecMinCountDownInterval, SpecMaxCountDownInterval, SpecMinCountDownInterval);
			_elapsedTimeInterval = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_ELAPSEDINTERVAL)), SpecMinElapsedTimeInterval, SpecMaxElapsedTimeInterval, 12);
			_bootTimeInterval = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_BOOTINTERVAL)), SpecMinBootTimeInterval, SpecMaxBootTimeInterval, SpecMinBootTimeInterval); //0.75version
			_hold = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_HOLD)), 1) == 1;

			// Each working copy is reset here, which clears any attribute override left from an
			// earlier picture.
			_imageSize = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_IMAGESIZE)), 0, 9, 1);
			_imageSizeWk = _imageSize;
			_imageAlign = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_IMAGEALIGN)), 0, 2, 2);
			_imageAlignWk = _imageAlign;
			_getDesktopColor = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_GETDESKTOPCOLOR)), 0) == 1;
			_getDesktopColorWk = _getDesktopColor;
			// Example: a stored 7 is held as 70, SaveSettingToConfig writes 70/10 = 7 back, and
			// drawing scales the colours by 0.7.
			_blightness = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_BLIGHTNESS)), 1, 10, 10); //0.72version
			_blightness = _blightness * 10;                                         //0.72version
			_blightnessWk = _blightness;                                            //0.72version
			_grayscale  = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_GRAY)), 0, 2, 0); //0.7version  //0.80ver MOVE
			_grayscaleWk = _grayscale;                                              //0.70version
			_use4in1    = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_USE4IN1)), 0, 2, 2); //0.80ver move


			_version = Share.ToStr(wk.Get(ENTRY_CONFIGVERSION));
			_currentImageNo = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_CURNO)), -1, MAX_WALLPAPERS_DEFAULT, -1);
			_changedDate = Share.ConvDateString(Share.ToStr(wk.Get(ENTRY_CHANGEDDATE)));
			// Must come after _countDownInterval is loaded, because that value is passed as the
			// upper limit for the saved countdown.
			_currentCountDown  = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_CURCOUNTDOWN )), 0, _countDownInterval, 0);
			_currentImagePath  = Share.ToStr(wk.Get(ENTRY_CURPATH));
			_currentImageAttr  = Share.ToStr(wk.Get(ENTRY_CURATTR));
			_currentImageIs4in1 = Share.ConvNumeric(Share.ToStr(wk.Get(ENTRY_CURIS4IN1)), 1) == 1;

		    return rtn;
		}

        public bool SaveSettingToConfig()
		{
			// Every entry is written on each save, including position, date and current picture,
			// so changing one field and saving keeps the others as loaded.
			NameValueCollection td = new NameValueCollection();

			td.Add(ENTRY_PATH, _targetPath);
			td.Add(ENTRY_SUBFOLDER, Share.BoolToNumeric(_searchSubFolder));
			td.Add(ENTRY_SHUFFLEDAT, Share.BoolToNumeric(_shuffleDAT));
			td.Add(ENTRY_MAXWALLPAPERS, _maxWallpapers.ToString());
			td.Add(ENTRY_INTERVALMODE, _intervalMode.ToString());
			td.Add(ENTRY_COUNTDOWNINTERVAL, _countDownInterval.ToString());
			td.Add(ENTRY_ELAPSEDINTERVAL, _elapsedTimeInterval.ToString());
			td.Add(ENTRY_BOOTINTERVAL, _bootTimeInterval.ToString());               //0.75version
			td.Add(ENTRY_HOLD, Share.BoolToNumeric(_hold));
			td.Add(ENTRY_IMAGESIZE, _imageSize.ToString());
			td.Add(ENTRY_IMAGEALIGN, _imageAlign.ToString());
			td.Add(ENTRY_GETDESKTOPCOLOR, Share.BoolToNumeric(_getDesktopColor));
			// Divided by ten to undo the scaling applied when loading.
			td.Add(ENTRY_BLIGHTNESS, (_blightness/10).ToString());               //0.72version
			td.Add(ENTRY_GRAY, _grayscale.ToString());               //0.7version
			td.Add(ENTRY_USE4IN1, _use4in1.ToString());               //0.80version

			td.Add(ENTRY_CONFIGVERSION, CONFIG_VERSION_NO);
			td.Add(ENTRY_CURNO, _currentImageNo.ToString());
			td.Add(ENTRY_CHANGEDDATE, _changedDate);
			td.Add(ENTRY_CURCOUNTDOWN, _currentCountDown.ToString());
			td.Add(ENTRY_CURPATH, _currentImagePath);
			td.Add(ENTRY_CURATTR, _currentImageAttr);
			td.Add(ENTRY_CURIS4IN1, Share.BoolToNumeric(_currentImageIs4in1));
			// The result is true whatever SaveSettings does, unless it throws.
			_im.SaveSettings(td);

			return true;
		}

		//------------------------------------------------------------------------------
		// DAT入出力

		// 4in1を動作させるかの判断をさせる場合
        public ArrayList GetSettingFromDAT(ref int index, bool use4in1)
		{
		    // Reads the list file. Index -1 returns every line; otherwise it returns the
		    // zero-based line index and, in 4in1 mode, existing paths after it until four are
		    // held, with index left on the last line read. Returns null when nothing was collected
		    // or on any SystemException, so callers test for null before Count.
		    string wk;
		    int n = 0;
            ArrayList buffer = new ArrayList();

		    StreamReader sr = null;
		    try
			{
				sr = new StreamReader(_datFile);

				// This path returns directly, so an empty file gives an empty list rather than
				// null.
				if (index == -1)
				{
				    while ( 0 <= sr.Peek() )
					{
						wk = sr.ReadLine();
                        buffer.Add(wk);
					}
                    return buffer;
				}

				// n counts from 0, so index 3 takes the fourth line; a file with fewer lines
				// leaves the buffer empty.
				while ( 0 <= sr.Peek() )
				{
					wk = sr.ReadLine();
					if (n++ == index)
					{
						buffer.Add(wk);
						break;
					}
				}

				// In 4in1 mode the lines after the start are added until four entries are held.
				// Only lines whose path exists count, and index follows the line number of every
				// line read. The first line is added without an existence check.
				if (use4in1)
				{
					// count is 1 when the index line was found and 0 when it was not; in the
					// second case all four paths come from the reads after wrapping to the start.
					int count = buffer.Count;
					int remax = 0;
					while (count < 4)
					{
						while ( 0 <= sr.Peek() )
						{
							wk = sr.ReadLine();
							index++;
							// Lines may end in ;attributes, so only the text before the last
							// semicolon, trimmed and without tabs, is checked as a path.
							int attrPos = wk.LastIndexOf(";");
							string path = null;
							if(attrPos > 0)
							{
								path = wk.Substring(0,attrPos).Trim().Replace("\t", "");
							}
							else
							{
								path = wk;
							}

							if (File.Exists(path))
							{
								buffer.Add(wk);
								count++;
								if (count == 4)
								{
									break;
								}
							}
						}
					    // At end of file the read wraps to the start and index to before line 0. After
					    // six wraps with fewer than four, it gives up and returns what it has,
					    // which the caller rejects.
					    if (count < 4)
					    {
						    sr.Close();
						    index = -1;
							// A list with fewer than four existing paths in total can never fill
							// the buffer, so this limit is what ends the loop.
							if ( remax > 4 )
							{
								break;
							}
						    remax++;
						    sr = File.OpenText(_datFile);
					    }
					}
				}

				// An empty result becomes null, so callers see a single failure value.
				if (buffer.Count == 0)
				{
					buffer = null;
				}
		    }
		    catch(System.SystemException se)
		    {
		        string message = se.ToString();
		        return null;
		    }
		    finally
		    {
				if (sr != null)
				{
					sr.Close();
				}
		    }
		    return buffer;
		}

        // 4in1を動作させない場合
        public ArrayList GetSettingFromDAT(int index)
		{
            // The index is passed by value, so the caller's variable is not moved by the 4in1
            // read.
            return GetSettingFromDAT(ref index, false);
		}

		// 4in1を動作させない場合（途中再開にしない）
        public ArrayList GetSettingFromDAT()
		{
            // -1 asks for every line of the list file.
            int index = -1;
            return GetSettingFromDAT(ref index, false);
		}

        public bool SaveSettingToDAT()
		{
		    // Rebuilds the list file from TargetPath: collects up to MaxWallpapers supported
		    // paths, shuffles them when ShuffleDAT is set, and writes one path per line. Returns
		    // false when no picture is found or the folder or file cannot be used; with no picture
		    // found, the old file is left as it was.
		    int count = 0;
		    ArrayList buffer = new ArrayList();
		    StreamWriter sw = null;

            Random rd = new Random();
		    bool rtn = true;

		    try
		    {
				// ChargeBuffer throws for a missing or unreadable folder, and the catches below
				// turn that into false before the file is opened.
				ChargeBuffer(ref buffer, ref count, _targetPath);
				if (count == 0)
				{
					return false;
				}

				if (_shuffleDAT)
				{
					string strwk;
					for (int i = 0; i < count; i++)
					{
						// NextDouble is below 1, so idx stays within 0..count-1; for example,
						// count 5 and 0.93 give idx 4. Each position is swapped with a random one.
						int idx = (int)(rd.NextDouble() * count);
						strwk = buffer[i].ToString();
						buffer[i] = buffer[idx].ToString();
						buffer[idx] = strwk;
					}
				}

				// Opening with false as the second argument replaces the old contents.
				sw = new StreamWriter(_datFile, false);
				for(int i = 0; i < count; i++)
				{
					sw.WriteLine(buffer[i]);
				}
		    }
		    catch(DirectoryNotFoundException dnfe)
		    {
		        string message = dnfe.ToString();
		        rtn=false;
		    }
		    catch(SystemException se)
		    {
		        string message = se.ToString();
		        rtn=false;
		    }
		    finally
		    {
				if (sw != null)
				{
					sw.Close();
				}
		    }

		    buffer = null;
		    return rtn;
		}

		//------------------------------------------------------------------------------
		// 壁紙切替
        public bool RunWallpaperMode()
        {
			// One wallpaper step. It loads the config and returns true without any change when
			// IsHold is false or the interval says no change is due yet. Otherwise it shows the
			// next picture or four and saves the new position and time. Returns false when the
			// config has no target path or no picture could be taken from the list file.
			bool retry = false;
			bool rtn;
			Random rd = new Random();

			if (GetSettingFromConfig())
			{
				// _hold must be true for any change to happen; when it is false, the method
				// reports success and changes nothing.
				if (!_hold)
				{
					return true;
				}

				switch (_intervalMode)
				{
					case 0:
						break;

					case 1:		// カウントダウン式
						// With interval 3 the saved countdown cycles 2, 1, 0, so every third call
						// makes a change: a call that finds 0 changes the wallpaper and stores 2.
						if (_currentCountDown > 0)
						{
							_currentCountDown--;
							SaveSettingToConfig();
							return true;
						}

						_currentCountDown = _countDownInterval - 1;
						SaveSettingToConfig();
						break;

					case 2:		// 経過時間式
						// An empty date, as before the first change, lets the change go ahead at
						// once; a change at 10:00 with interval 12 makes every call return early
						// until 22:00.
						if(!_changedDate.Equals(""))
						{
							DateTime dt = System.DateTime.Parse(_changedDate);
							dt = dt.AddHours(_elapsedTimeInterval);
							if(dt > System.DateTime.Now)
							{
							return true;
							}
						}
						break;

					// Any other mode value returns without changing anything.
					default:
						return true;
				}

				// rd.Next(100) gives 0..99, so automatic mode 2 uses the 4in1 layout for 51..99,
				// which is 49 draws in 100.
				int flag = rd.Next(100);
				if ((_use4in1 == 1) || ((_use4in1 == 2) && (flag > 50)))
				{
					// Moved to the line after the last one used; GetSettingFromDAT then moves it
					// on to the last line it read, so the next 4in1 step continues after these
					// four pictures.
					_currentImageNo++;
					ArrayList po = GetSettingFromDAT(ref _currentImageNo, true);
					if (po != null && po.Count == 4)
					{
						rtn = ChangeWallpaper(po);
						_changedDate = System.DateTime.Now.ToString();
						SaveSettingToConfig();
						return rtn;
					}

					// Nothing is saved on this path, so the advanced position is dropped and the
					// next call starts again from the saved one.
					return false;
				}

				// メインルーチン
				while (true)
				{
					_currentImageNo++;

					ArrayList ar = GetSettingFromDAT(_currentImageNo);
					if ((ar != null) && (ar.Count != 0))
					{
						rtn = ChangeWallpaper(ar[0].ToString());
						_changedDate = System.DateTime.Now.ToString();
						// Position and date are saved even when ChangeWallpaper fails, so a
						// picture that cannot be shown is passed over on the next call.
						SaveSettingToConfig();
						return rtn;
					}
					if (retry)
					{
						_currentImageNo = -1;
						SaveSettingToConfig();
						return false;
					}

					_currentImageNo = -1;
					retry = true;
				}
			}
			return false;
        }

		/// <summary>
		/// Depth-first scan: supported files of this folder are added first, then each subfolder in
		/// turn. count is shared by ref across the recursion, so the MaxWallpapers limit covers the
		/// whole tree; with a limit of 3 and two files here, one file from the first subfolder
		/// fills it and nothing further is visited.
		/// </summary>
		private void ChargeBuffer(ref ArrayList buffer, ref int count, string targetPath)
		{

			if (count >= _maxWallpapers)
			{
				return;
			}

			string fileType = null;
			string[] cur = Directory.GetFiles(targetPath);
			if (cur != null)
			{
				for (int i = 0; i < cur.Length; i++)
				{
					string filename = cur[i];
					if (!IsSupported(filename, out fileType))
					{
						continue;
					}
					count++;
					buffer.Add(cur[i]);

					if (count >= _maxWallpapers)
					{
						return;
					}
				}
			}
			if (count >= _maxWallpapers)
			{
				return;
			}

			if (_searchSubFolder)
			{
				string[] dir = Directory.GetDirectories(targetPath);
				if (dir != null)
				{
					for (int i = 0; i < dir.Length; i++)
					{
						ChargeBuffer(ref buffer, ref count, dir[i]);

						if (count >= _maxWallpapers)
						{
							return;
						}
					}
				}
			}
		}

		//------------------------------------------------------------------------------
		// 壁紙切替 - 1枚
		public bool ChangeWallpaper(string filename)
		{
			//  1:ファイルが正常に読み込まれた。
			//  0:実行中にエラーが発生した。
			int rtn = 0;

			// Shows one list entry. The text after the last semicolon becomes the attribute
			// string, upper-cased with spaces and tabs removed, and the rest becomes the path; a
			// semicolon at position 0 is not taken as a separator. The picture is converted to the
			// temporary BMP, which is then set as wallpaper, and the result is true only when
			// SystemParametersInfo returns nonzero.
			string attributes = "";
			int startIndex = filename.LastIndexOf(";");
			if ( startIndex > 0 )
			{
				string filename2 = filename.Substring(0, startIndex).Trim().Replace("\t", "");
				try
				{
					attributes = filename.Substring(startIndex + 1, filename.Length - (startIndex + 1)).Trim().Replace(" ", "").Replace("\t", "").ToUpper();
				}
				catch (SystemException se)
				{
					string message = se.ToString();
				}
				filename = filename2;
			}

			string fileType = null;
			// Unsupported extensions are rejected before any file is opened.
			if (!IsSupported(filename, out fileType))
			{
				return false;
			}

			try
			{
				if (ConvertPicture(filename, _tmpWallpaperFile, attributes))
				{
					// The current-picture fields are set as soon as conversion succeeds and before
					// the wallpaper call, so they name this picture even if that call reports
					// failure.
					_currentImagePath = filename;
					_currentImageAttr = attributes;
					_currentImageIs4in1 = false;

					//  C# ネイティブでは、引数の３つ目に壁紙のファイルを入れること。.NET のはどこ行った？
					rtn = SystemParametersInfo(SPI_SETDESKWALLPAPER, 0,
						_tmpWallpaperFile, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
				}
			}
			catch(SystemException se)
			{
				string message = se.ToString();
				rtn = 0;
			}

			return (rtn != 0);
		}

		//------------------------------------------------------------------------------
		// 壁紙切替 - 4枚
		public bool ChangeWallpaper(ArrayList filenames)
		{
			//  1:ファイルが正常に読み込まれた。
			//  0:実行中にエラーが発生した。
			int rtn = 0;

			// Any ;attributes tail is removed from each entry and not applied: 4in1 pictures use
			// the working options as they stand. Only the first path is recorded as the current
			// picture.
			ArrayList fn = new ArrayList();
            foreach (string filename in filenames)
			{
				int startIndex = filename.LastIndexOf(";");
				if (startIndex > 0)
				{
					fn.Add(filename.Substring(0, startIndex).Trim().Replace("\t", ""));
				}
				else
				{
					fn.Add(filename.Trim());
				}
			}
			filenames = fn;

			try
			{
				if (ConvertPicture(filenames, _tmpWallpaperFile))
				{
					_currentImagePath = (string) filenames[0];
					_currentImageAttr = "";
					_currentImageIs4in1 = true;

					//  C# ネイティブでは、引数の３つ目に壁紙のファイルを入れること。.NET のはどこ行った？
					rtn = SystemParametersInfo(SPI_SETDESKWALLPAPER, 0,
						_tmpWallpaperFile, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
				}
			}
			catch(SystemException se)
			{
				string message = se.ToString();
				rtn = 0;
			}

			return rtn != 0;
		}

		//------------------------------------------------------------------------------
		// 画像フォーマットサポート状況の判定

		public bool IsSupported(string filename, out string fileType)
		{
		    // Maps the extension from Share.GetFileExtention to one format name, with TIFF
		    // becoming TIF and JPEG becoming JPG. The switch compares upper-case text; fileType is
		    // null when there is no extension and empty for an unsupported one.
		    bool rtn = true;

		    string filetype = Share.GetFileExtention(filename);
			if (filetype == null)
			{
				fileType = null;
				return false;
			}
            switch (filetype)
            {
				case "BMP":
                    fileType = filetype;
                    break;

				case "PNG":
                    fileType = filetype;
                    break;

                case "TIFF":
                    fileType = "TIF";
                    break;

                case "TIF":
                    fileType = filetype;
                    break;

                case "EXIF":
                    fileType = filetype;
                    break;

                case "WMF":
                    fileType = filetype;
                    break;

                case "EMF":
                    fileType = filetype;
                    break;

                case "GIF":
                    fileType = filetype;
                    break;

                case "JPG":
                    fileType = filetype;
                    break;

                case "JPEG":
                    fileType = "JPG";
                    break;

                default:
		            rtn = false;
                    fileType = "";
                    break;
            }

			return rtn;
		}

		//------------------------------------------------------------------------------
		// 画像加工
		public bool ConvertPicture(string loadFilename, string saveFilename, bool horizontalReverse, string attributes)
		{
		    bool rtn = true;
		    Bitmap bmp = null;

		    try
		    {
				try
				{
					// Attribute keys override options for this picture only: S size, A align, D
					// background colour, B brightness, G greyscale, each falling back to its
					// config value. Exceptions while reading them are caught, so the picture is
					// still drawn with whatever was set.
					NameValueCollection ht = Share.GetParams(attributes);
					if (ht.Get("S") != null && ht.Get("S") != "")
					{
                        _imageSizeWk = Share.ConvNumeric(Share.ToStr(ht.Get("S")), 0, 9, _imageSize);
					}
					if (ht.Get("A") != null && ht.Get("A") != "")
					{
                        _imageAlignWk = Share.ConvNumeric(Share.ToStr(ht.Get("A")), 0, 2, _imageAlign);
					}
					if (ht.Get("D") != null && ht.Get("D") != "")
					{
						// A D value that reads back as 99 keeps the config choice; any other value
						// turns the background on only when it is 1.
						int a = Share.ConvNumeric(Share.ToStr(ht.Get("D")), 99);
						if (a == 99)
						{
							_getDesktopColorWk = _getDesktopColor;
						}
						else
						{
							_getDesktopColorWk = a == 1;
						}
					}
					if (ht.Get("B") != null && ht.Get("B") != "")
					{
						// Example: B=5 gives 50, a colour factor of 0.5; the fallback is the
						// config value converted back to the 1..10 scale.
						_blightnessWk = Share.ConvNumeric(Share.ToStr(ht.Get("B")), 1, 10, _blightness/10);
						_blightnessWk = _blightnessWk * 10;
					}
					if (ht.Get("G") != null && ht.Get("G") != "")
					{
						_grayscaleWk = Share.ConvNumeric(Share.ToStr(ht.Get("G")), 0, 2, _grayscale);	//0.70ver
					}
				}
				catch (SystemException se)
				{
					string message = se.ToString();
				}

				bmp = new Bitmap(loadFilename);
		        // The flip happens before DrawSub, so any cropping is taken from the mirrored
		        // image.
		        if (horizontalReverse)
		        {
		            bmp.RotateFlip(RotateFlipType.RotateNoneFlipX);
		        }
				// The using disposes the loaded image once DrawSub has made its own bitmap; bmp
				// then holds that result, which the finally disposes after saving.
				using (Bitmap loaded = bmp) bmp = DrawSub(loaded);
		        bmp.Save(saveFilename, ImageFormat.Bmp);
		    }
		    catch(SystemException se)
		    {
		        string message = se.ToString();
		        rtn=false;
		    }
		    finally
		    {
		        if (bmp != null) bmp.Dispose();
		    }

		    return rtn;
		}

		// 下位互換のため
		public bool ConvertPicture(string loadFilename, string saveFilename, string attributes)
		{
		    return ConvertPicture(loadFilename, saveFilename, false, attributes);
		}

		//------------------------------------------------------------------------------
		// DrawSub
		// 単一画像版
		private Bitmap DrawSub(Bitmap bmp)
		{
		    // Returns a new bitmap at the target size and leaves the image passed in to the
		    // caller. Size 0 keeps the image's own size and draws it unscaled at the top-left;
		    // other sizes use the screen or a fixed resolution.
		    Bitmap rtnbmp;
			int width = bmp.Width;
			int height = bmp.Height;
			GetDestinationSize(ref width, ref height, false);

			Rectangle srcRect = new Rectangle(0, 0, width, height);
			Rectangle dstRect = new Rectangle(0, 0, width, height);

			if (_imageSizeWk != 0)
			{
				int xSize = bmp.Width;
				int ySize = bmp.Height;
				GetSourceRange(ref xSize, ref ySize, width, height);

				// Align 0 and 1 stretch the source range over the whole target, with align 0
				// having first cropped that range to the target's shape. Align 2 fits the whole
				// image inside the target, keeps its shape and centres it: 800x1000 on 1024x768
				// becomes 614x768 placed at x = (1024 - 614) / 2 = 205.
				switch (_imageAlignWk)
				{
					case 0:		// ストレッチ
						srcRect = new Rectangle(0, 0, xSize, ySize);
						dstRect = new Rectangle(0, 0, width, height);
						break;

					case 1:		// 画像を画面に合わせて伸ばす
						srcRect = new Rectangle(0, 0, xSize, ySize);
						dstRect = new Rectangle(0, 0, width, height);
						break;

					case 2:		// 画像を画像に合わせて伸ばす
						srcRect = new Rectangle(0, 0, xSize, ySize);
						AlignSize(ref xSize, ref ySize, width, height);
						dstRect = new Rectangle((width - xSize) / 2, (height - ySize) / 2, xSize, ySize);
						break;
				}
			}

			rtnbmp = new Bitmap(width, height);
			Graphics g = Graphics.FromImage(rtnbmp);
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

			// The background is filled before the picture, so it shows only where align 2 leaves
			// parts of the target uncovered.
			PaintBackgroundColor(g, width, height);

			ImageAttributes ia = GetBlightnessSetting();
            // Brightness is applied through ia while drawing, after the greyscale pixels are
            // computed, so tinted pixels are scaled as well.
            bmp = ProcessGrayScale(bmp);
			g.DrawImage(bmp, dstRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, ia);

		    ia.Dispose();
		    g.Dispose();
		    // The grey copy is this method's own; the picture passed in stays the caller's.
		    if (_grayscaleWk > 0) bmp.Dispose();

		    return rtnbmp;
		}

		// 白黒変換濃度値はファイル名の後の記述に反映させる
		public unsafe Bitmap ProcessGrayScale(Bitmap bmp)
		{
			// With greyscale 0 the same bitmap comes back; otherwise a converted 32-bit copy that
			// the caller must dispose. Mode 1 sets R, G and B to their average, so (30, 60, 90)
			// becomes (60, 60, 60). Mode 2 tints the average a: R = a + 35 (255 above 220), G = a
			// + 15 (255 above 240), B = a - 10 (0 at 10 or below), so an average of 100 gives
			// (135, 115, 90).
			if ( _grayscaleWk > 0)
			{
				Bitmap bmp1 = null;
				BitmapData bmpData1 = null;
				try
				{
					bmp1 = new Bitmap( bmp, bmp.Width, bmp.Height );
					bmpData1 = bmp1.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
					IntPtr scan0 = bmpData1.Scan0;

					unsafe
					{
						// In 32-bit ARGB each row is exactly width pixels, so one run of
						// width*height values covers the whole locked image; alpha is set to 0xff
						// in every pixel.
						uint *p = (uint*)scan0.ToPointer();
						int len = bmp.Width * bmp.Height;
						uint rgb = 0;
						if ( _grayscaleWk == 1)
						{
							for (int i = len; i > 0; i--, p++)
							{
								rgb = ( ((*p & 0x00ff0000) >> 16) +
									((*p & 0x0000ff00) >> 8) + (*p & 0x000000FF) ) / 3;
								*p = 0xff000000 | (rgb << 16) | (rgb << 8) | rgb;
							}
						}
						else
						{
							uint R = 0;
							uint G = 0;
							for (int i = len; i > 0; i--, p++)
							{
								rgb = ( ((*p & 0x00ff0000) >> 16) +
									((*p & 0x0000ff00) >> 8) + (*p & 0x000000FF) ) / 3;
								R = rgb > 220 ? 255 : rgb + 35;
								G = rgb > 240 ? 255 : rgb + 15;
								rgb = rgb > 10 ? rgb - 10 : 0;
								*p = 0xff000000 | (R << 16) | (G << 8) | rgb;
							}
						}
					}
				}
				catch (Exception e )
				{
					e.ToString();
				}
				finally
				{
					if ( bmpData1 != null )
					{
						bmp1.UnlockBits(bmpData1);
					}
				}
				// bmp is replaced only here, so the result differs from the argument exactly when
				// greyscale is on; both DrawSub overloads dispose on that condition.
				bmp = bmp1;
			}
			return bmp;
		}

		//------------------------------------------------------------------------------
		// DrawSub
		// ４画像版
		public bool ConvertPicture(ArrayList loadFilename, string saveFilename)
		{
			// Builds a 2x2 mosaic from the first four paths. The 640x480 start is replaced by the
			// screen size for size 0 or 1, by a fixed resolution for 2 to 9, and kept for any
			// other value. On 1024x768 the cells are 512x384, starting at (0,0), (512,0), (0,384)
			// and (512,384). Any load or draw error gives false, and every bitmap is disposed
			// either way.
			bool rtn = true;
		    Bitmap bmp1 = null;
		    Bitmap bmp2 = null;
		    Bitmap bmp3 = null;
		    Bitmap bmp4 = null;
		    Bitmap bmp5 = null;
		    Graphics g = null;
		    ImageAttributes ia = null;

			try
			{
				bmp1 = new Bitmap(loadFilename[0].ToString());
				bmp2 = new Bitmap(loadFilename[1].ToString());
				bmp3 = new Bitmap(loadFilename[2].ToString());
				bmp4 = new Bitmap(loadFilename[3].ToString());
				int width = 640;
				int height = 480;
				GetDestinationSize(ref width, ref height, true);
				bmp5 = new Bitmap(width, height);
				g = Graphics.FromImage(bmp5);
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

				PaintBackgroundColor(g, width, height);

                ia = GetBlightnessSetting();
				DrawSub(g, bmp1, 0,          0,           width / 2, height / 2, ia);
				DrawSub(g, bmp2, width / 2,  0,           width / 2, height / 2, ia);
				DrawSub(g, bmp3, 0,          height / 2,  width / 2, height / 2, ia);
				DrawSub(g, bmp4, width / 2,  height / 2,  width / 2, height / 2, ia);

				bmp5.Save(saveFilename, ImageFormat.Bmp);
			}
			catch(SystemException se)
			{
				string message = se.ToString();
				rtn = false;
			}
		    finally
		    {
			    if (ia != null)
			    {
				    ia.Dispose();
			    }
		        if (g != null)
		        {
		            g.Dispose();
		        }
		        if (bmp1 != null) bmp1.Dispose();
		        if (bmp2 != null) bmp2.Dispose();
		        if (bmp3 != null) bmp3.Dispose();
		        if (bmp4 != null) bmp4.Dispose();
		        if (bmp5 != null) bmp5.Dispose();
		    }

			return rtn;
		}

		private void DrawSub(Graphics g, Bitmap bmp,
			int xPos, int yPos, int xSize, int ySize, ImageAttributes ia)
		{
			// Fits one picture into its cell: GetSourceRange may crop the source for align 0,
			// AlignSize gives the drawn size, and the result is centred in the cell. With align 2,
			// 1000x800 into 512x384 first gives 512x409, which is too tall, so 480x384 is used,
			// placed 16 pixels from the cell's left edge.
			int xStart = bmp.Width;
			int yStart = bmp.Height;
			GetSourceRange(ref xStart, ref yStart, xSize, ySize);

			Rectangle srcRect   = new Rectangle(0, 0, xStart, yStart);
			AlignSize(ref xStart, ref yStart, xSize, ySize);
			Rectangle dstRect   = new Rectangle(
			    xPos + (xSize - xStart) / 2,
			    yPos + (ySize - yStart) / 2,
			    xStart, yStart);

			// For greyscale the image is first resized so that its source rectangle comes to the
			// destination size, and then converted. The source rectangle is therefore read in the
			// resized copy's pixels, using dstRect's width and height.
			if ( _grayscaleWk > 0)
			{
				// Continuing the 1000x800 example, the copy is 1000*480/1000 = 480 by 800*384/800
				// = 384, so its source range matches the cell pixel for pixel; the resized copy
				// and its grey copy are both disposed after drawing.
				Bitmap bmp1 = new Bitmap( bmp, bmp.Width * dstRect.Width / srcRect.Width, bmp.Height * dstRect.Height / srcRect.Height );
				bmp = ProcessGrayScale(bmp1);

				g.DrawImage(bmp, dstRect, srcRect.X, srcRect.Y,
						dstRect.Width, dstRect.Height, GraphicsUnit.Pixel, ia);
				bmp1.Dispose();
				bmp.Dispose();
			}
			else
			{
				g.DrawImage(bmp, dstRect, srcRect.X, srcRect.Y,
						srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, ia);
			}
		}

		/// <summary>
		/// 背景色を初期化
		///		デスクトップ背景色を取得する
		///		OS のバージョンから推定する
		/// </summary>
		private void PaintBackgroundColor(Graphics g, int width, int height)
		{
			// When the option is off nothing is painted, and the new bitmap's pixels stay at zero
			// where the picture does not cover them.
			if (!_getDesktopColorWk)
			{
				return;
			}
			int r = 0;
			int gg = 0;
			int b = 0;
			bool rtn = GetDesktopBackgroundColor(ref r, ref gg, ref b);
			if (rtn)
			{
				g.FillRectangle(new SolidBrush(Color.FromArgb(r, gg, b)), 0, 0, width, height);
			}
		}
		
		private ImageAttributes GetBlightnessSetting()
		{
			ColorMatrix cm = new ColorMatrix();
			// Scales R, G and B by the working brightness over 100 and leaves alpha and offsets at
			// the identity: 70 gives 0.7, so a channel value of 200 becomes 140.
			cm.Matrix00 = _blightnessWk / 100.0f;
			cm.Matrix11 = _blightnessWk / 100.0f;
			cm.Matrix22 = _blightnessWk / 100.0f;
			ImageAttributes ia = new ImageAttributes();
			ia.SetColorMatrix(cm);

			return ia;
		}

		//------------------------------------------------------------------------------
		// デスクトップ背景色を取得する
		public bool GetDesktopBackgroundColor(ref int r, ref int g, ref int b)
		{				
			//	現在のデスクトップ色は
			//	HKEY_CURRENT_USER\Control Panel\Colors
			string text = Share.GetFromReg(@"Control Panel\Colors", "Background");
			// When the registry text cannot be read as RGB, a fixed colour per OS version is used;
			// for versions not listed, r, g and b keep the values the caller passed. Either way
			// the result is true, so PaintBackgroundColor always fills when the option is on.
			bool rtn = Share.GetRgbFromRegText(ref r, ref g, ref b, text);

			if (!rtn)
			{
				switch (Share.GetOSVer())
				{
				case Share.OSVer.Win98:
				case Share.OSVer.WinNT:
					r = 0;
					g = 128;
					b = 128;
					break;

				case Share.OSVer.WinMe:
				case Share.OSVer.Win2000:
					r = 58;
					g = 110;
					b = 165;
					break;

				case Share.OSVer.WinXP:
					r = 0;
					g = 78;
					b = 152;
					break;
				}
				rtn = true;
			}


			return rtn;
		}

		/// <summary>
		/// Only align 0 changes the range. When the target is larger in both directions the whole
		/// image is kept and stretched; otherwise the range is cut from the top-left to the
		/// target's shape. For 1500x1000 on 1280x1024 that keeps x = 1000*1280/1024 = 1250, so the
		/// rightmost 250 columns are dropped.
		/// </summary>
		private void GetSourceRange(ref int x, ref int y, int xSize, int ySize)
		{
			switch (_imageAlignWk)
			{
				case 0:		// ストレッチ
					if (xSize > x && ySize > y)
					{
						break;
					}

					// The aspect ratios are compared by cross-multiplying, so a 1500x1000 image on a
					// 1280x1024 target is seen as the wider one (whole-number ratios would both be 1).
					if (x * ySize > xSize * y)
					{
						x = y * xSize / ySize;
						break;
					}

					// Example for this branch: 1000x1500 on 1280x1024 keeps y = 1000*1024/1280 =
					// 800.
					y = x * ySize / xSize;
					break;

				case 1:		// 画像を画面に合わせて伸ばす
				case 2:		// 画像を画像に合わせて伸ばす
					break;
			}
		}

		/// <summary>
		/// Align 0 and 1 fill the target box exactly. Align 2 scales the image to fit inside the
		/// box and keep its ratio: it fits the longer side first and, if the other side then
		/// overflows, fits that side instead. Integer division rounds down, so a fitted side can be
		/// a pixel short.
		/// </summary>
		private void AlignSize(ref int x, ref int y, int xSize, int ySize)
		{
			switch (_imageAlignWk)
			{
				case 0:		// ストレッチ
					x = xSize;
					y = ySize;
					break;

				case 1:		// 画像を画面に
					x = xSize;
					y = ySize;
					break;

				case 2:		// 画像を画像に
					int xTemp = x;
					int yTemp = y;
					if (x > y)
					{
						y = yTemp * xSize / xTemp;
						x = xSize;
						if (y > ySize)
						{
							x = xTemp * ySize / yTemp;
							y = ySize;
						}
					}
					else
					{
						x = xTemp * ySize / yTemp;
						y = ySize;
						if (x > xSize)
						{
							y = yTemp * xSize / xTemp;
							x = xSize;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Size 0 keeps the passed size for a single picture and uses the primary screen for 4in1;
		/// size 1 always uses the primary screen; 2 to 9 choose fixed resolutions; any other value
		/// keeps the passed size.
		/// </summary>
		private void GetDestinationSize(ref int x, ref int y, bool use4in1)
		{
			switch (_imageSizeWk)
			{
				case 0:	// 自動
					if ( use4in1 )
					{
						x = Screen.PrimaryScreen.Bounds.Width;
						y = Screen.PrimaryScreen.Bounds.Height;
						break;
					}

					break;

				case 1: // 自動
					x = Screen.PrimaryScreen.Bounds.Width;
					y = Screen.PrimaryScreen.Bounds.Height;
					break;

				case 2:
					x = 640;
					y = 480;
					break;

				case 3:
					x = 800;
					y = 600;
					break;

				case 4:
					x = 1024;
					y = 768;
					break;

				case 5:
					x = 1280;
					y = 1024;
					break;

				case 6:
					x = 1400;
					y = 1050;
					break;

				case 7:
					x = 1600;
					y = 1200;
					break;

				case 8:
					x = 2048;
					y = 1536;
					break;

				case 9:
					x = 2560;
					y = 2048;
					break;
			}
			return;
		}
	}
}
