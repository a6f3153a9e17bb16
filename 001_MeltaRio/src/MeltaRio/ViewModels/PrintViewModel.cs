/*
 * Backs a print settings screen: it lists the installed printers, holds a Win32 DEVMODE/DEVNAMES
 * pair for the chosen printer, and exposes the printer's status, paper sizes, paper sources,
 * orientation and margins as bindable properties. LoadPrinterSettings restores the pair from
 * Global.Settings or falls back to the default print queue, then UpdatePrinterData refreshes every
 * displayed value from the pair. ShowPrinterProperty opens the driver's own dialog on the pair,
 * after UpdateSettings has written the on-screen paper, source and orientation choices into it.
 * GetPrinterSettings turns the pair and margins into a PrinterSettings for printing, and
 * SavePrinterSettings stores them as base64 text. The pair is shared by all of these and is
 * released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Printing;
using System.Runtime.InteropServices;
using ACT.Utilities;
using ACT.Win32Api;
using System.Windows.Interop;
using System.Windows;


namespace MeltaRio.ViewModels
{
	/// <summary>
	/// One entry of the paper list; Id is the short paper code read from the driver and is matched
	/// against the DEVMODE paper size to pick the selection.
	/// </summary>
	class PaperSizeInfo
	{
		public int Id
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}
	}

	/// <summary>
	/// One entry of the paper source list; Id is the short bin code from the driver and is matched
	/// against the DEVMODE default source.
	/// </summary>
	class BinInfo
	{
		public int Id
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Owns devMode_ and devNames_, so it must be disposed; most public operations assume the pair
	/// has been built by LoadPrinterSettings or UpdatePrinterData first.
	/// </summary>
	class PrintViewModel : ViewModelBase, IDisposable
	{
		private ObservableCollection<string> printers_ = new ObservableCollection<string>();
		private string selectedPrinter_ = null;
		private string status_ = null;
		private string type_ = null;
		private string location_ = null;
		private string comment_ = null;

		private ObservableCollection<PaperSizeInfo> paperSizes_ = new ObservableCollection<PaperSizeInfo>();
		private PaperSizeInfo selectedPaperSize_ = null;

		private ObservableCollection<BinInfo> paperSources_ = new ObservableCollection<BinInfo>();
		private BinInfo selectedPaperSource_ = null;

		/// <summary>
		/// Two separate flags that LoadSettings and UpdateOrientation keep opposite; only Landscape
		/// is read when writing orientation back to the DEVMODE or to the saved settings.
		/// </summary>
		private bool portrait_ = false;
		private bool landscape_ = false;

		/// <summary>
		/// Margins are in millimetres, as GetPrinterSettings converts them to hundredths of an
		/// inch.
		/// </summary>
		private const int DefaultMargin = 10;

		private int marginTop_ = DefaultMargin;
		private int marginBottom_ = DefaultMargin;
		private int marginLeft_ = DefaultMargin;
		private int marginRight_ = DefaultMargin;

		/// <summary>
		/// Built from PRINTER_INFO_2 or from saved base64 data; devNames_.DeviceName is compared
		/// with SelectedPrinter to decide whether the pair must be fetched again.
		/// </summary>
		private DevMode devMode_ = null;
		private DevNames devNames_ = null;

		private bool disposed_ = false;

		/// <summary>
		/// Only fills Printers; no printer is selected until LoadPrinterSettings runs or
		/// SelectedPrinter is set and UpdatePrinterData is called.
		/// </summary>
		public PrintViewModel()
		{
			UpdatePrinters();
        }

		/// <summary>
		/// Refetches the pair only when the printer changed, then runs the four refresh steps with
		/// &amp;&amp;, so a failure in one skips the ones after it and the result is false.
		/// </summary>
		public bool UpdatePrinterData()
		{
			bool ret = false;

			// 選択したプリンターが無効な場合は初期化せずに終了
			if( string.IsNullOrEmpty( SelectedPrinter ) )
			{
				return ret;
			}

			// プリンター名が異なる場合はデバイスモードとデバイスネームを取得し直す
			if( ( devNames_ == null ) || ( SelectedPrinter != devNames_.DeviceName ) )
			{
				if( this.GetDevModeAndDevNames() == false )
				{
					return ret;
				}
			}

			// 情報を更新
			if( this.UpdatePrinterInfo() && this.UpdatePaperSizes() && this.UpdatePaperSources() && this.UpdateOrientation() )
			{
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// Returns true only when the user confirms the driver dialog; the DEVMODE is replaced and
		/// the screen refreshed only in that case.
		/// </summary>
		public bool ShowPrinterProperty( Window window )
		{
			bool ret = false;

			if( string.IsNullOrEmpty( SelectedPrinter ) || this.devMode_ == null )
			{
				return ret;
			}

			// Pushes the current paper, source and orientation choices into the DEVMODE so the
			// dialog opens showing them.
			this.UpdateSettings();

			using( PrinterHandle printer = PrinterHandle.OpenPrinter( SelectedPrinter ) )
			{
				if( printer.IsInvalid )
				{
					return ret;
				}

				// With a mode of 0 and no output buffer, DocumentProperties returns the byte size
				// a DEVMODE for this printer needs, which sizes the buffer.
				IntPtr pInput = Marshal.AllocHGlobal( (int)ApiPrinter.DocumentProperties( new WindowInteropHelper( window ).Handle, printer, SelectedPrinter, IntPtr.Zero, this.devMode_.Raw, 0 ) );

				try
				{
					// This call shows the dialog, starts from the current DEVMODE and writes the
					// result into pInput; its return is compared with the value of
					// DialogResult.OK.
					if( ApiPrinter.DocumentProperties( new WindowInteropHelper( window ).Handle, printer, SelectedPrinter, pInput, this.devMode_.Raw, DM.MODIFY | DM. PROMPT | DM.COPY ) == (int)System.Windows.Forms.DialogResult.OK )
					{
						// On success pInput is handed to the new DevMode and is not freed here;
						// the finally block frees it only when ret stayed false.
						this.devMode_ = new DevMode( SelectedPrinter, pInput );
						ret = true;

						// この後はUpdatePrinterを呼び出して設定を反映する
						this.UpdatePrinterData();
					}
				}
				finally
				{
					if( ret == false )
					{
						Marshal.FreeHGlobal( pInput );
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Any exception is logged and gives false; on success the properties and the pair describe
		/// either the saved printer or the default one.
		/// </summary>
		public bool LoadPrinterSettings()
		{
			bool ret = false;

			try
			{
				// 設定を読み込み
				if( this.LoadSettings() == false )
				{
					// 設定が無効な場合は、デフォルトを選択
					PrintQueue printQueue = new LocalPrintServer().DefaultPrintQueue;
					this.SelectedPrinter = printQueue.FullName;
					// Clearing the pair makes UpdatePrinterData fetch a fresh one for the default
					// printer.
					this.devMode_ = null;
					this.devNames_ = null;
					this.Portrait = true;
					this.MarginLeft = DefaultMargin;
					this.MarginTop = DefaultMargin;
					this.MarginRight = DefaultMargin;
					this.MarginBottom = DefaultMargin;
				}

				// 設定情報を更新
				if( this.UpdatePrinterData() )
				{
					ret = true;
				}
			}
			catch (Exception ex)
			{
				Logger.Write(
					LogEntryType.Error,
					9000,
					"印刷設定の読み込みに失敗しました。",
					ex);
			}

			return ret;
		}

		/// <summary>
		/// Orientation is stored as 1 for landscape and 0 for portrait, the same coding
		/// LoadSettings reads; a failure is only logged, and assignments made before it stay in
		/// Global.Settings.
		/// </summary>
		public void SavePrinterSettings()
		{
			try
			{
				// 設定を保存
				Global.Settings.PrinterName = this.SelectedPrinter;
				Global.Settings.PrinterDevMode = Win32ApiHelper.ConvertToBase64( this.devMode_.Raw );
				Global.Settings.PrinterDevNames = Win32ApiHelper.ConvertToBase64( this.devNames_.Raw );
				Global.Settings.Orientation = this.Landscape ? 1 : 0;
				// The Margins constructor takes left, right, top, bottom in that order.
				Global.Settings.Margins = new Margins( this.MarginLeft, this.MarginRight, this.MarginTop, this.MarginBottom );
			}
			catch (Exception ex)
			{
				Logger.Write(
					LogEntryType.Error,
					9001,
					"印刷設定の保存に失敗しました。",
					ex);
			}
		}

		/// <summary>
		/// A null selection is passed on as null rather than a code; the Ids come from 16-bit
		/// driver codes, so the casts to short keep their value. Always returns true.
		/// </summary>
		public bool UpdateSettings()
		{
			short? paperSize = null;
			if( this.SelectedPaperSize != null )
			{
				paperSize = (short)this.SelectedPaperSize.Id;
			}

			short? paperSource = null;
			if( this.SelectedPaperSource != null )
			{
				paperSource = (short)this.SelectedPaperSource.Id;
			}

			DMORIENT? orientation = this.Landscape ? DMORIENT.LANDSCAPE : DMORIENT.PORTRAIT;

			this.devMode_.SetPaperSettings( paperSize, paperSource, orientation );

			return true;
		}

		/// <summary>
		/// Needs a DEVMODE; the page settings are loaded from it first and the margins are set
		/// afterwards so they are not taken from it.
		/// </summary>
		public PrinterSettings GetPrinterSettings()
		{
			PrinterSettings ret = new PrinterSettings()
			{
				// プリンター設定
				PrinterName = this.SelectedPrinter,
			};

			// 用紙設定
			ret.DefaultPageSettings.SetHdevmode( this.devMode_.Raw );

			// 余白はプリンター単位で保存されてしまうため、印刷要求時にかならず変更する
			ret.DefaultPageSettings.Margins.Top = (int)( this.MarginTop * 100 / 25.4 );
			// Converts millimetres to hundredths of an inch and truncates, e.g. 10 mm gives 1000 /
			// 25.4 = 39.37, stored as 39.
			ret.DefaultPageSettings.Margins.Bottom = (int)( this.MarginBottom * 100 / 25.4 );
			ret.DefaultPageSettings.Margins.Left = (int)( this.MarginLeft * 100 / 25.4 );
			ret.DefaultPageSettings.Margins.Right = (int)( this.MarginRight * 100 / 25.4 );

			return ret;
		}

		public ObservableCollection<string> Printers
		{
			get
			{
				return this.printers_;
			}
			set
			{
				this.printers_ = value;
				this.NotifyPropertyChanged( "Printers" );
			}
		}

		public string SelectedPrinter
		{
			get
			{
				return this.selectedPrinter_;
			}
			set
			{
				this.selectedPrinter_ = value;
				this.NotifyPropertyChanged( "SelectedPrinter" );
			}
		}

		public string Status
		{
			get
			{
				return this.status_;
			}
			set
			{
				this.status_ = value;
				this.NotifyPropertyChanged( "Status" );
			}
		}

		public string Type
		{
			get
			{
				return this.type_;
			}
			set
			{
				this.type_ = value;
				this.NotifyPropertyChanged( "Type" );
			}
		}

		public string Location
		{
			get
			{
				return this.location_;
			}
			set
			{
				this.location_ = value;
				this.NotifyPropertyChanged( "Location" );
			}
		}

		public string Comment
		{
			get
			{
				return this.comment_;
			}
			set
			{
				this.comment_ = value;
				this.NotifyPropertyChanged( "Comment" );
			}
		}

		public ObservableCollection<PaperSizeInfo> PaperSizes
		{
			get
			{
				return this.paperSizes_;
			}
			set
			{
				this.paperSizes_ = value;
				this.NotifyPropertyChanged( "PaperSizes" );
			}
		}

		public PaperSizeInfo SelectedPaperSize
		{
			get
			{
				return this.selectedPaperSize_;
			}
			set
			{
				this.selectedPaperSize_ = value;
				this.NotifyPropertyChanged( "SelectedPaperSize" );
			}
		}

		public ObservableCollection<BinInfo> PaperSources
		{
			get
			{
				return this.paperSources_;
			}
			set
			{
				this.paperSources_ = value;
				this.NotifyPropertyChanged( "PaperSources" );
			}
		}

		public BinInfo SelectedPaperSource
		{
			get
			{
				return this.selectedPaperSource_;
			}
			set
			{
				this.selectedPaperSource_ = value;
				this.NotifyPropertyChanged( "SelectedPaperSource" );
			}
		}

		/// <summary>
		/// Setting Portrait does not change Landscape; callers set both.
		/// </summary>
		public bool Portrait
		{
			get
			{
				return this.portrait_;
			}
			set
			{
				this.portrait_ = value;
				this.NotifyPropertyChanged( "Portrait" );
			}
		}

		public bool Landscape
		{
			get
			{
				return this.landscape_;
			}
			set
			{
				this.landscape_ = value;
				this.NotifyPropertyChanged( "Landscape" );
			}
		}

		public int MarginTop
		{
			get
			{
				return this.marginTop_;
			}
			set
			{
				this.marginTop_ = value;
				this.NotifyPropertyChanged( "MarginTop" );
			}
		}

		public int MarginBottom
		{
			get
			{
				return this.marginBottom_;
			}
			set
			{
				this.marginBottom_ = value;
				this.NotifyPropertyChanged( "MarginBottom" );
			}
		}

		public int MarginLeft
		{
			get
			{
				return this.marginLeft_;
			}
			set
			{
				this.marginLeft_ = value;
				this.NotifyPropertyChanged( "MarginLeft" );
			}
		}

		public int MarginRight
		{
			get
			{
				return this.marginRight_;
			}
			set
			{
				this.marginRight_ = value;
				this.NotifyPropertyChanged( "MarginRight" );
			}
		}

		/// <summary>
		/// Returns a PRINTER_INFO_2 buffer that the caller owns, or IntPtr.Zero when the printer
		/// cannot be opened or queried; each failure is logged.
		/// </summary>
		private IntPtr GetPrinterInfo2Buffer()
		{
			IntPtr ret = IntPtr.Zero;

			using( PrinterHandle printer = PrinterHandle.OpenPrinter( this.SelectedPrinter ) )
			{
				IntPtr pPrinterEnum = IntPtr.Zero;

				try
				{
					if( printer.IsInvalid )
					{
						Logger.Write(
							LogEntryType.Error,
							9005,
							"プリンターのオープンに失敗しました。" );
						return ret;
					}

					UInt32 cbNeeded = 0;
					// First call with no buffer only reports the needed size in cbNeeded.
					ApiPrinter.GetPrinter( printer, 2, IntPtr.Zero, 0, ref cbNeeded );
					pPrinterEnum = Marshal.AllocHGlobal( (int)cbNeeded );
					if( ApiPrinter.GetPrinter( printer, 2, pPrinterEnum, cbNeeded, ref cbNeeded ) )
					{
						ret = pPrinterEnum;
						// Zeroing the local hands the buffer to the caller and stops the finally
						// block from freeing it.
						pPrinterEnum = IntPtr.Zero;
					}
					else
					{
						Logger.Write(
							LogEntryType.Error,
							9005,
							"プリンター情報の取得に失敗しました。" );
					}
				}
				finally
				{
					if( pPrinterEnum != IntPtr.Zero )
					{
						Marshal.FreeHGlobal( pPrinterEnum );
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Replaces both devMode_ and devNames_ with the printer's current ones; returns false and
		/// leaves them as they were when the printer info cannot be read.
		/// </summary>
		private bool GetDevModeAndDevNames()
		{
			using( MemoryHandle handle = new MemoryHandle( this.GetPrinterInfo2Buffer() ) )
			{
				if( handle.IsNull )
				{
					return false;
				}

				PRINTER_INFO_2 printerInfo = (PRINTER_INFO_2)Marshal.PtrToStructure( handle.Handle, typeof( PRINTER_INFO_2 ) );

				this.devMode_ = new DevMode( printerInfo );
				// 最新情報に更新
				this.devMode_.SetOrientation( this.Landscape ? DMORIENT.LANDSCAPE : DMORIENT.PORTRAIT );
				this.devNames_ = new DevNames( printerInfo );
			}

			return true;
		}

		/// <summary>
		/// Names are gathered and sorted before being added, so the bound list receives them
		/// already in order; on any error the list ends empty.
		/// </summary>
		private void UpdatePrinters()
		{
			try
			{
				this.Printers.Clear();

				List<string> printers = new List<string>();
				foreach( string item in PrinterSettings.InstalledPrinters )
				{
					printers.Add( item );
				}
				printers.Sort( ( x, y ) => string.Compare( x, y ) );

				foreach( string item in printers )
				{
					this.Printers.Add( item );
				}
			}
			catch( Exception ex )
			{
				Logger.Write(
					LogEntryType.Error,
					9002,
					"プリンターの一覧を取得できませんでした。",
					ex );
				this.Printers.Clear();
			}
		}

		/// <summary>
		/// Returns false when no printer is saved, the saved printer is no longer installed, or no
		/// pair can be obtained, which makes LoadPrinterSettings use the default printer.
		/// </summary>
		private bool LoadSettings()
		{
			bool ret = false;

			try
			{
				if( string.IsNullOrEmpty( Global.Settings.PrinterName ) )
				{
					return ret;
				}

				// プリンターが無ければ失敗（以前指定したプリンターが削除されている可能性がある）
				if( this.Printers.Exists( x => string.Compare( x, Global.Settings.PrinterName ) == 0 ) == false )
				{
					Logger.Write(
						LogEntryType.Error,
						9000,
						"前回使用したプリンターが見つかりませんでした。" );
					return ret;
				}
				this.SelectedPrinter = Global.Settings.PrinterName;

				// プリンター名が同じであればデバイスモードとデバイス名を設定
				// 異なる場合は、ほかのプリンターから取得していることになるため、
				// 読み込まずに、あとでプリンター情報から改めて取得する
				bool loadOk = false;
				if( string.IsNullOrEmpty( Global.Settings.PrinterDevMode ) == false &&
					string.IsNullOrEmpty( Global.Settings.PrinterDevNames ) == false )
				{
					try
					{
						DevMode readDevMode= new DevMode( this.SelectedPrinter, Win32ApiHelper.ConvertFromBase64( Global.Settings.PrinterDevMode ) );
						DevNames readDevNames = new DevNames( Win32ApiHelper.ConvertFromBase64( Global.Settings.PrinterDevNames ) );
						// Saved blobs are kept only if they belong to the saved printer; otherwise
						// loadOk stays false and the pair is read from the printer below.
						if( readDevNames.DeviceName == this.SelectedPrinter )
						{
							this.devMode_ = readDevMode;
							this.devNames_ = readDevNames;
							loadOk = true;
						}
					}
					catch( Exception ex )
					{
						Logger.Write(
							LogEntryType.Error,
							9000,
							"DEVMODEとDEVNAMESの読み込みに失敗しました。",
							ex );
					}
				}

				if( loadOk == false && this.GetDevModeAndDevNames() == false )
				{
					Logger.Write(
						LogEntryType.Error,
						9000,
						"DEVMODEとDEVNAMESの取得に失敗しました。" );
					return ret;
				}

				// プリンターの向きを保存状態にする
				this.Portrait = ( Global.Settings.Orientation == 0 );
				this.Landscape = !this.Portrait;

				// 余白
				this.MarginLeft = Global.Settings.Margins.Left;
				this.MarginTop = Global.Settings.Margins.Top;
				this.MarginRight = Global.Settings.Margins.Right;
				this.MarginBottom = Global.Settings.Margins.Bottom;

				ret = true;
			}
			catch( Exception ex )
			{
				Logger.Write(
					LogEntryType.Error,
					9000,
					"設定の読み込みに失敗しました。",
					ex );
			}

			return ret;
		}

		private bool UpdatePrinterInfo()
		{
			using( MemoryHandle handle = new MemoryHandle( this.GetPrinterInfo2Buffer() ) )
			{
				if( handle.IsNull )
				{
					return false;
				}

				PRINTER_INFO_2 printerInfo = (PRINTER_INFO_2)Marshal.PtrToStructure( handle.Handle, typeof( PRINTER_INFO_2 ) );

				// The status is matched as a whole value, so a status of zero, or one with several
				// bits set that equals no case, shows the ready text.
				switch( (PRINTER_STATUS)printerInfo.Status )
				{
					case PRINTER_STATUS.BUSY:
						this.Status = "印刷中";
						break;

					case PRINTER_STATUS.INITIALIZING:
						this.Status = "初期化中";
						break;

					case PRINTER_STATUS.NOT_AVAILABLE:
						this.Status = "使用不可";
						break;

					case PRINTER_STATUS.OFFLINE:
						this.Status = "オフライン";
						break;

					case PRINTER_STATUS.PAPER_JAM:
						this.Status = "紙づまり";
						break;

					case PRINTER_STATUS.PAPER_OUT:
						this.Status = "紙切れ";
						break;

					case PRINTER_STATUS.ERROR:
						this.Status = "エラー";
						break;

					case PRINTER_STATUS.TONER_LOW:
						this.Status = "トナー残量 少";
						break;

					default:
						this.Status = "準備完了";
						break;
				}

				// Type shows the driver name and Location the port name.
				this.Type = printerInfo.pDriverName;
				this.Location = printerInfo.pPortName;
				this.Comment = printerInfo.pComment;
			}
			return true;
		}

		/// <summary>
		/// Rebuilds PaperSizes from the two parallel arrays the driver returns; returns false and
		/// clears the list when the pair is missing.
		/// </summary>
		private bool UpdatePaperSizes()
		{
			bool ret = false;

            if ( this.devMode_ == null || this.devNames_ == null )
            {
                this.PaperSizes.Clear();
                return ret;
            }

			// サポートしている用紙数を取得
			int deviceCount = (int)ApiPrinter.DeviceCapabilities( this.devNames_.DeviceName, this.devNames_.OutputName, (int)DeviceCap.PAPERS, IntPtr.Zero, this.devMode_.Raw );

			// 用紙IDと用紙名の取得先
			IntPtr pPapers = Marshal.AllocHGlobal( deviceCount * 2 );
			// Ids are 2-byte shorts and each name is one fixed-size PaperName record, so with 3
			// papers the ids sit at offsets 0, 2 and 4.
			IntPtr pPaperNames = Marshal.AllocHGlobal( deviceCount * Marshal.SizeOf( typeof( PaperName ) ) );

			// 用紙IDと名前を取得
			ApiPrinter.DeviceCapabilities( this.devNames_.DeviceName, this.devNames_.OutputName, (int)DeviceCap.PAPERS, pPapers, this.devMode_.Raw );
			ApiPrinter.DeviceCapabilities( this.devNames_.DeviceName, this.devNames_.OutputName, (int)DeviceCap.PAPERNAMES, pPaperNames, this.devMode_.Raw );

			// 用紙サイズを使って本体データを作る
			List<PaperSizeInfo> tmp = new List<PaperSizeInfo>();

			IntPtr pPaper = pPapers;
			IntPtr pPaperName = pPaperNames;

			// Both pointers move in step, so entry i pairs the i-th id with the i-th name.
			for( int i = 0; i < deviceCount; i++ )
			{
				PaperName paperName = (PaperName)Marshal.PtrToStructure( pPaperName, typeof( PaperName ) );
				PaperSizeInfo item = new PaperSizeInfo 
				{ 
					Name = paperName.str, 
					Id = Marshal.ReadInt16( pPaper )
				};

				tmp.Add( item );

				pPaper += 2;	// short型分だけ進める
				pPaperName += Marshal.SizeOf( typeof( PaperName ) );    // PaperNameのサイズ分進める
			}

			Marshal.FreeHGlobal( pPapers );
			Marshal.FreeHGlobal( pPaperNames );

			// リストを名前順に並び替え
			tmp.Sort( ( x, y ) => string.Compare( x.Name, y.Name ) );

			this.PaperSizes.Clear();
			foreach( PaperSizeInfo item in tmp )
			{
				this.PaperSizes.Add( item );

				// The item whose Id equals the DEVMODE paper size becomes the selection; with no
				// match the previous selection is left as it was.
				if( this.devMode_.PaperSize == item.Id )
				{
					this.SelectedPaperSize = item;
				}
			}

			ret = true;

			return ret;
		}

		/// <summary>
		/// Same steps as UpdatePaperSizes, for paper sources; the selection follows the DEVMODE
		/// default source.
		/// </summary>
		private bool UpdatePaperSources()
		{
			bool ret = false;

			if( this.devMode_ == null || this.devNames_ == null )
			{
				this.PaperSources.Clear();
				return ret;
			}

			// サポートしているトレイ数を取得
			int deviceCount = (int)ApiPrinter.DeviceCapabilities( this.devNames_.DeviceName, this.devNames_.OutputName, (int)DeviceCap.BINS, IntPtr.Zero, this.devMode_.Raw );

			// トレイIDとトレイ名の取得先
			IntPtr pBins = Marshal.AllocHGlobal( deviceCount * 2 );
			IntPtr pBinNames = Marshal.AllocHGlobal( deviceCount * Marshal.SizeOf( typeof( PaperName ) ) );

			// トレイIDとトレイ名を取得
			ApiPrinter.DeviceCapabilities( this.devNames_.DeviceName, this.devNames_.OutputName, (int)DeviceCap.BINS, pBins, this.devMode_.Raw );
			ApiPrinter.DeviceCapabilities( this.devNames_.DeviceName, this.devNames_.OutputName, (int)DeviceCap.BINNAMES, pBinNames, this.devMode_.Raw );

			// トレイ情報を使って本体データを作る
			List<BinInfo> tmp = new List<BinInfo>();

			IntPtr pBin = pBins;
			IntPtr pBinName = pBinNames;

			for( int i = 0; i < deviceCount; i++ )
			{
				BinName binName = (BinName)Marshal.PtrToStructure( pBinName, typeof( BinName ) );
				BinInfo item = new BinInfo
				{
					Name = binName.str,
					Id = Marshal.ReadInt16( pBin )
				};

				tmp.Add( item );

				pBin += 2;	// short型分だけ進める
				pBinName += Marshal.SizeOf( typeof( BinName ) );    // BinNameのサイズ分進める
			}

			Marshal.FreeHGlobal( pBins );
			Marshal.FreeHGlobal( pBinNames );

			// リストを名前順に並び替え
			tmp.Sort( ( x, y ) => string.Compare( x.Name, y.Name ) );

			this.PaperSources.Clear();
			foreach( BinInfo item in tmp )
			{
				this.PaperSources.Add( item );

				if( this.devMode_.DefaultSource == item.Id )
				{
					this.SelectedPaperSource = item;
				}
			}

			ret = true;

			return ret;
		}

		/// <summary>
		/// Any orientation other than portrait is shown as landscape; needs devMode_ to be set.
		/// </summary>
		private bool UpdateOrientation()
		{
            if ( this.devMode_.Orientation == (int)DMORIENT.PORTRAIT )
            {
                this.Portrait = true;
                this.Landscape = false;
            }
            else
            {
                this.Portrait = false;
                this.Landscape = true;
            }

            return true;
        }

		/// <summary>
		/// Finalizer path; goes through the same release steps as Dispose.
		/// </summary>
		~PrintViewModel()
		{
			this.Dispose( false );
		}

		public void Dispose()
		{
			this.Dispose( true );
			// Prevents the finalizer from running again after an explicit Dispose.
			GC.SuppressFinalize( this );
		}

		protected void Dispose( bool disposing )
		{
			// The flag makes repeated calls do nothing.
			if( this.disposed_ )
			{
				return;
			}

			if( this.devMode_ != null )
			{
				this.devMode_.Dispose();
			}
			if( this.devNames_ != null )
			{
				this.devNames_.Dispose();
			}

			this.disposed_ = true;
		}
	}
}
