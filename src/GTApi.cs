/*
 * Binds managed code to the native GTX300Api.dll: GTDATA and GTOPTION mirror native structs byte
 * for byte, and GTApi declares the entry points plus a few wrappers. OpenPrinter and
 * OpenPrinterJson write back a handle, which ConfigOption, ConfigJson, the ProcessImage calls,
 * ProcessBitmap and ClosePrinter take; the other calls take a printer name or file paths instead.
 * Most externs are public and called directly, so their marshaling exceptions reach the caller.
 * CheckStatus, PrintBitmap and PrintFile wrap private externs and turn any exception into -2001 or
 * -1999. Build the structs with their int constructors to get the non-zero defaults.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Sequential layout with Pack = 1 puts fields in declared order with no padding, so field order,
/// types and string sizes must match the native struct exactly. bool fields marshal as a 4-byte
/// Win32 BOOL by default, not as 1 byte.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GTDATA
{
	/// <summary>
	/// ByValTStr embeds a fixed array of SizeConst characters, one ANSI byte each since the layout
	/// attribute sets no CharSet. Longer strings are cut to SizeConst - 1 characters, so a job name
	/// keeps at most 127.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = JobNameLen)]
	public string szJobName;

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = DateTimeLen)]
	public string szDateTime;

	public byte byPrintMethod;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = PlatenSizeLen)]
	public string szPlatenSize;

	public byte byInk;
	public bool bEcoMode;
	public byte byQuality;
	public byte byResolution;
	public byte byInkVolume;
	public byte byDoublePrint;
	public byte byHighlight;
	public byte byMask;
	public byte byWhiteEnhance;
	public byte byWhiteEnhanceNonBleed;

	public int uiTime;
	public int uiWhiteness;

	public bool bFastMode;
	public bool bDivide;
	public byte byDivideSpan;
	public bool bPause;
	public byte byPauseSpan;
	public bool bMaterialBlack;
	public bool bMultiple;

	public bool bTransColor;
	public int colorTrans;

	public byte byTolerance;
	public byte byMinWhite;
	public byte byChoke;
	public bool bBleedReduce;
	public byte bySaturation;
	public byte byBrightness;
	public byte byContrast;
	public int iCyanBalance;
	public int iMagentaBalance;
	public int iYellowBalance;
	public int iBlackBalance;
	/// <summary>
	/// XmlSerializer reads and writes this field as the element bUniPrint; the attribute has no
	/// effect on the native layout.
	/// </summary>
	[System.Xml.Serialization.XmlElement("bUniPrint")]
	public bool bUniDirection;

	public int uiInkColor;
	public int uiInkWhite;
	public int uiCopies;

	/// <summary>
	/// The sizes of the fixed-length strings here and in GTOPTION, terminator included.
	/// </summary>
	public const int FileNameLen = 260;
	/// <summary>
	/// Constants are not instance fields, so they take no space in the marshaled struct.
	/// </summary>
	public const int JobNameLen = 128;
	public const int PlatenSizeLen = 8;
	public const int DateTimeLen = 20;


	/// <summary>
	/// new GTDATA() and default(GTDATA) leave every number zero and every string null. This
	/// constructor sets empty strings and the non-zero defaults byQuality 1, byDoublePrint 1 and
	/// bBleedReduce true.
	/// </summary>
	public GTDATA(int dummy)
	{
		szJobName = "";
		szDateTime = "";
		byPrintMethod = 0;
		szPlatenSize = "";
		byInk = 0;
		bEcoMode = false;
		byQuality = 1;
		byResolution = 0;
		byInkVolume = 0;
		byDoublePrint = 1;
		byHighlight = 0;
		byMask = 0;
		byWhiteEnhance = 0;
		byWhiteEnhanceNonBleed = 0;
		uiTime = 0;
		uiWhiteness = 0;
		bFastMode = false;
		bDivide = false;
		byDivideSpan = 0;
		bPause = false;
		byPauseSpan = 0;
		bMaterialBlack = false;
		bMultiple = false;
		bTransColor = false;
		colorTrans = 0;
		byTolerance = 0;
		byMinWhite = 0;
		byChoke = 0;
		bBleedReduce = true;
		bySaturation = 0;
		byBrightness = 0;
		byContrast = 0;
		iCyanBalance = 0;
		iMagentaBalance = 0;
		iYellowBalance = 0;
		iBlackBalance = 0;
		bUniDirection = false;
		uiInkColor = 0;
		uiInkWhite = 0;
		uiCopies = 0;
	}
}


/// <summary>
/// The print settings. Same layout rules as GTDATA; an empty szFileName sends the job to the printer.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct GTOPTION
{
	/// <summary>
	/// At most 259 path characters fit, since FileNameLen 260 includes the terminator.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = GTDATA.FileNameLen)]
	public string szFileName;
	/// <summary>
	/// uiCopies comes second here but last in GTDATA, and the two structs have different fields, so
	/// their layouts are not interchangeable.
	/// </summary>
	public int uiCopies;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = GTDATA.JobNameLen)]
	public string szJobName;
	/// <summary>
	/// A numeric platen code, where GTDATA carries the platen size as text;
	/// GTX300Utils.GetPlatenSize maps an option value of the same name to a size.
	/// </summary>
	public byte byPlatenSize;

	public byte byInk;
	public bool bEcoMode;
	public byte byQuality;
	public byte byResolution;
	public byte byInkVolume;
	public byte byDoublePrint;
	public byte byHighlight;
	public byte byMask;
	public byte byWhiteEnhance;
	public byte byWhiteEnhanceNonBleed;

	public bool bFastMode;
	public bool bDivide;
	public byte byDivideSpan;
	public bool bPause;
	public byte byPauseSpan;
	public bool bMaterialBlack;
	public bool bMultiple;

	public bool bTransColor;
	public int colorTrans;

	public byte byTolerance;
	public byte byMinWhite;
	public byte byChoke;
	public bool bBleedReduce;
	public byte bySaturation;
	public byte byBrightness;
	public byte byContrast;
	public int iCyanBalance;
	public int iMagentaBalance;
	public int iYellowBalance;
	public int iBlackBalance;
	[System.Xml.Serialization.XmlElement("bUniPrint")]
	public bool bUniDirection;

	/// <summary>
	/// dummy is ignored. Like GTDATA(int), with uiCopies 1.
	/// </summary>
	public GTOPTION(int dummy)
	{
		szFileName = "";
		uiCopies = 1;
		szJobName = "";
		byPlatenSize = 0;
		byInk = 0;
		bEcoMode = false;
		byQuality = 1;
		byResolution = 0;
		byInkVolume = 0;
		byDoublePrint = 1;
		byHighlight = 0;
		byMask = 0;
		byWhiteEnhance = 0;
		byWhiteEnhanceNonBleed = 0;
		bFastMode = false;
		bDivide = false;
		byDivideSpan = 0;
		bPause = false;
		byPauseSpan = 0;
		bMaterialBlack = false;
		bMultiple = false;
		bTransColor = false;
		colorTrans = 0;
		byTolerance = 0;
		byMinWhite = 0;
		byChoke = 0;
		bBleedReduce = true;
		bySaturation = 0;
		byBrightness = 0;
		byContrast = 0;
		iCyanBalance = 0;
		iMagentaBalance = 0;
		iYellowBalance = 0;
		iBlackBalance = 0;
		bUniDirection = false;
	}
}

internal class GTApi
{
	/// <summary>
	/// A delegate marshaled to native code is kept alive only for the length of the call; a caller
	/// that expects callbacks later must hold its own reference to it.
	/// </summary>
	public delegate bool EnumDelegate([In][MarshalAs(UnmanagedType.LPTStr)] string szItem);

	/// <summary>
	/// Private: callers go through CheckStatus, which turns exceptions into a return code.
	/// </summary>
	[DllImport("GTX300Api.dll", EntryPoint = "GTX300CheckStatus")]
	private static extern int _CheckStatus();

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300GetCustom")]
	public static extern int GetCustom();

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300EnumPrinters")]
	public static extern int EnumPrinters(EnumDelegate EnumPrinterProc);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300GetOptionalEquipment")]
	public static extern int GetOptionalEquipment([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter);

	/// <summary>
	/// With CharSet.Unicode the StringBuilder is passed as a writable UTF-16 buffer and copied back
	/// after the call. nSize is its capacity in characters, supplied by the ConfigJson(IntPtr, ref
	/// string) wrapper.
	/// </summary>
	[DllImport("GTX300Api.dll", EntryPoint = "GTX300ConfigJson", CharSet = CharSet.Unicode)]
	public static extern int ConfigJson(IntPtr hHandle, StringBuilder szOption, int nSize);

	/// <summary>
	/// ref marshals the struct in both directions, so changes made by the native side are copied
	/// back. CheckOption, CalcOption and OpenPrinter take it by value, a one-way copy.
	/// </summary>
	[DllImport("GTX300Api.dll", EntryPoint = "GTX300ConfigOption")]
	public static extern int ConfigOption(IntPtr hHandle, ref GTOPTION Option);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300ValidateOptionJson")]
	public static extern int ValidateOptionJson([In][MarshalAs(UnmanagedType.LPWStr)] String szOption);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300CheckOptionJson")]
	public static extern int CheckOptionJson([In][MarshalAs(UnmanagedType.LPWStr)] String szOption);

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300CheckOption")]
	public static extern int CheckOption(GTOPTION Option);

	/// <summary>
	/// nPrintTime and nWhiteness are ref, so their current values go in and whatever the native
	/// side writes comes back to the caller.
	/// </summary>
	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300CalcOptionJson")]
	public static extern int CalcOptionJson([In][MarshalAs(UnmanagedType.LPWStr)] String szOption, ref int nPrintTime, ref int nWhiteness);

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300CalcOption")]
	public static extern int CalcOption(GTOPTION Option, ref int nPrintTime, ref int nWhiteness);

	/// <summary>
	/// hHandle is ref so the native side can write the opened handle into the caller's variable.
	/// </summary>
	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300OpenPrinterJson")]
	public static extern int OpenPrinterJson(ref IntPtr hHandle, [In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, [In][MarshalAs(UnmanagedType.LPWStr)] string szOption);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300OpenPrinter")]
	public static extern int OpenPrinter(ref IntPtr hHandle, [In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, GTOPTION Option);

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300ClosePrinter")]
	public static extern int ClosePrinter(IntPtr hHandle);

	/// <summary>
	/// The byte array is pinned and passed as a pointer for the length of the call only; Size goes
	/// by value as two ints.
	/// </summary>
	[DllImport("GTX300Api.dll", EntryPoint = "GTX300ProcessImage")]
	public static extern int ProcessImage(IntPtr hHandle, Size szBits, byte[] pBits, int iY);

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300ProcessImage_RGBA")]
	public static extern int ProcessImage_RGBA(IntPtr hHandle, Size szBits, byte[] pBits, int iY, bool bWhiteConv);

	
	/// <summary>
	/// The caller keeps ownership of hBitmap here, unlike the PrintBitmap wrapper, which creates
	/// and frees its own handle.
	/// </summary>
	[DllImport("GTX300Api.dll", EntryPoint = "GTX300ProcessBitmap")]
	public static extern int ProcessBitmap(IntPtr hHandle, IntPtr hBitmap, int iY);


	/// <summary>
	/// Private: PrintBitmap and PrintFile adjust the rectangle and catch exceptions before these
	/// run.
	/// </summary>
	[DllImport("GTX300Api.dll", EntryPoint = "GTX300PrintBitmap", CharSet = CharSet.Unicode)]
	private static extern int _PrintBitmap([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, GTOPTION Option, Rectangle rcImage, IntPtr hBitmap);

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300PrintFile", CharSet = CharSet.Unicode)]
	private static extern int _PrintFile([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, GTOPTION Option, Rectangle rcImage, [In][MarshalAs(UnmanagedType.LPWStr)] string szFile, bool bWhite);

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300PrintData_AJD", CharSet = CharSet.Unicode)]
	public static extern int PrintData_AJD([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFile, byte byAutoJobDelete);

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300PrintData", CharSet = CharSet.Unicode)]
	public static extern int PrintData([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFile, [In][MarshalAs(UnmanagedType.LPWStr)] string szJobName);

	/// <summary>
	/// Data is ref, so any fields the native call writes come back into the caller's GTDATA.
	/// </summary>
	[DllImport("GTX300Api.dll", EntryPoint = "GTX300ExtractData", CharSet = CharSet.Unicode)]
	public static extern int ExtractData([In][MarshalAs(UnmanagedType.LPWStr)] string ArpFile, ref GTDATA Data, [In][MarshalAs(UnmanagedType.LPWStr)] string szImgFile, Size szLimit);

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300PrintTime", CharSet = CharSet.Unicode)]
	public static extern int PrintTime([In][MarshalAs(UnmanagedType.LPWStr)] string szArpFile, [In][MarshalAs(UnmanagedType.LPWStr)] string szTimeFile);

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300StackData", CharSet = CharSet.Unicode)]
	public static extern int StackData([In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileIn1, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileIn2, int nWait, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileOut);

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300MergeData", CharSet = CharSet.Unicode)]
	public static extern int MergeData([In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileIn1, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileIn2, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileOut);


	[DllImport("GTX300Api.dll", EntryPoint = "GTX300SeparateData", CharSet = CharSet.Unicode)]
	public static extern int SeparateData([In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileIn, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileOut1, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileOut2);


	[DllImport("GTX300Api.dll", EntryPoint = "GTX300ModifyDivide2", CharSet = CharSet.Unicode)]
	public static extern int ModifyDivide2([In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileIn, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileOut, byte byDivide1, byte byDivide2);

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300PolyEData", CharSet = CharSet.Unicode)]
	public static extern int PolyEData([In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileIn, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileOut, int nType);

	[DllImport("GTX300Api.dll", EntryPoint = "GTX300StackData_MMB", CharSet = CharSet.Unicode)]
	public static extern int StackData_MMB([In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileIn1, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileIn2, int nWait, byte byHighlight, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileOut);


	[DllImport("GTX300Api.dll", EntryPoint = "GTX300ReversalData", CharSet = CharSet.Unicode)]
	public static extern int ReversalData([In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileIn, [In][MarshalAs(UnmanagedType.LPWStr)] string szArpFileOut, byte byDoublePrint);


	[DllImport("GTX300Api.dll", EntryPoint = "GTX300ControlPrinter", CharSet = CharSet.Unicode)]
	public static extern int ControlPrinter([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, int nType, int nParam1, int nParam2);


	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300GetStatus")]
	public static extern int GetStatus([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, [In][MarshalAs(UnmanagedType.LPWStr)] string szStatFile, [In][MarshalAs(UnmanagedType.LPWStr)] string szOptFile, [In][MarshalAs(UnmanagedType.LPWStr)] string szMaintFile);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300GetNumber")]
	public static extern int GetNumber([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, [In][MarshalAs(UnmanagedType.LPWStr)] string szDigitFile, [In][MarshalAs(UnmanagedType.LPWStr)] string szSerialFile, [In][MarshalAs(UnmanagedType.LPWStr)] string szMacFile);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300GetLog")]
	public static extern int GetLog([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, [In][MarshalAs(UnmanagedType.LPWStr)] string szFile);

	/// <summary>
	/// timeStart and timeEnd are C# long, so the native side receives 64-bit values.
	/// </summary>
	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300PickLog")]
	public static extern int PickLog([In][MarshalAs(UnmanagedType.LPWStr)] string szLogFile, [In][MarshalAs(UnmanagedType.LPWStr)] string szPrintFile, [In][MarshalAs(UnmanagedType.LPWStr)] string szOperFile, [In][MarshalAs(UnmanagedType.LPWStr)] string szMaintFile, long timeStart, long timeEnd);



	// For Adjust-Commands

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300VRating")]
	public static extern int VRating([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, int nHead, int nVRating);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300ResetFiringAdjust")]
	public static extern int ResetFiringAdjust([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, int nHead);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300FiringAdjust")]
	public static extern int FiringAdjust([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, int nHead, int nFiring);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300ResetPlatenAdjust")]
	public static extern int ResetPlatenAdjust([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300PlatenAdjust")]
	public static extern int PlatenAdjust([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, int nForward, int nReverse);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300PlatenAdjust2")]
	public static extern int PlatenAdjust2([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, int n1, int n2, int n3, int n4);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300ResetWhiteColorAdjust")]
	public static extern int ResetWhiteColorAdjust([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter);

	[DllImport("GTX300Api.dll", CharSet = CharSet.Unicode, EntryPoint = "GTX300WhiteColorAdjust")]
	public static extern int WhiteColorAdjust([In][MarshalAs(UnmanagedType.LPWStr)] string szPrinter, int nX, int nY);



	/// <summary>
	/// Frees the GDI bitmap that Bitmap.GetHbitmap creates in PrintBitmap.
	/// </summary>
	[DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
	private static extern bool DeleteObject(IntPtr hObject);
	
	/// <summary>
	/// GTX300Api.dll is loaded on the first call into it, so a missing DLL or entry point shows up
	/// here as an exception. This wrapper turns that, and any other exception, into -2001.
	/// </summary>
	public static int CheckStatus()
	{
		try
		{
			return GTApi._CheckStatus();
		}
		catch
		{
			return -2001;
		}
	}

	public static int ConfigJson(IntPtr hHandle, ref string szOption)
	{
		// The capacity is at least 2048 and grows to fit a longer szOption. The native call may
		// write up to that many characters, and szOption is then replaced by the buffer's final
		// content.
		StringBuilder sbOption = new StringBuilder(szOption, 2048);
		int iRet = GTApi.ConfigJson(hHandle, sbOption, sbOption.Capacity);
		szOption = sbOption.ToString();

		return iRet;
	}

	/// <summary>
	/// Makes the same call with bWhiteConv fixed to false.
	/// </summary>
	public static int ProcessImage_RGBA(IntPtr hHandle, Size szBits, byte[] pBits, int iY)
	{
		return GTApi.ProcessImage_RGBA(hHandle, szBits, pBits, iY, bWhiteConv: false);
	}

	public static int PrintBitmap(string szPrinter, GTOPTION Option, Rectangle rcImage, Bitmap bitmap)
	{
		// Turns width and height into the inclusive right and bottom edges: X 10 with Width 100
		// gives 109, the last column of 10..109. rcImage is a copy, so the caller's rectangle is
		// unchanged.
		rcImage.Width += (rcImage.X - 1);
		rcImage.Height += (rcImage.Y - 1);

		IntPtr hBitmap = IntPtr.Zero;
		try
		{
			// GetHbitmap creates a new GDI bitmap owned here, which DeleteObject must free after
			// printing, whether or not the print call throws.
			hBitmap = bitmap.GetHbitmap();

			return GTApi._PrintBitmap(szPrinter, Option, rcImage, hBitmap);
		}
		catch
		{
			// Any exception, whether from GetHbitmap, loading the DLL or marshaling, becomes
			// -1999; finally still runs and frees the handle.
			return -1999;
		}
		finally
		{
			if (hBitmap != IntPtr.Zero)
				GTApi.DeleteObject(hBitmap);
		}
	}

	public static int PrintFile(string szPrinter, GTOPTION Option, Rectangle rcImage, string szFile)
	{
		// bWhite defaults to false.
		return PrintFile(szPrinter, Option, rcImage, szFile, bWhite: false);
	}
	public static int PrintFile(string szPrinter, GTOPTION Option, Rectangle rcImage, string szFile, bool bWhite)
	{
		// Applies the same inclusive right and bottom conversion as PrintBitmap, on a copy of the
		// caller's rectangle.
		rcImage.Width += (rcImage.X - 1);
		rcImage.Height += (rcImage.Y - 1);

		try
		{
			return GTApi._PrintFile(szPrinter, Option, rcImage, szFile, bWhite);
		}
		catch
		{
			// Exceptions become -1999, as in PrintBitmap; there is no handle to free here.
			return -1999;
		}
	}

	public static int PrintData(string szPrinter, string szArpFile)
	{
		// A null job name marshals as a null pointer for szJobName.
		return PrintData(szPrinter, szArpFile, szJobName: null);
	}

}
