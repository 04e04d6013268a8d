/*
 * Checks and runs the print command. Check validates the switches in a fixed order and folds a
 * host name given with N into P. Execute loads the settings XML and the image, optionally converts
 * colours and turns the image, and works out the printed rectangle in dots. It then sends the job
 * to a printer or, with A, to a file through utils.DummyDriver. Execute reads only P for the
 * destination, so Check must run first.
 */
using CmdCommon;
using CmdCommon.Command;
using System;
using System.Drawing;

namespace CmdCommon.Command
{
    class Print : CommandBase
    {
        public Print(Arguments args, PrinterUtilsBase utils) : base(args, utils) { }

        #region Check
        /// <summary>
        /// Returns 0 when the switches are usable, otherwise the code of the first check that
        /// fails. The order decides which code a line with several faults gets, and the start tests
        /// depend on that order.
        /// </summary>
        public override int Check()
        {
            if (!args.AllowKeys("", "X", "I", "P", "N", "A", "L", "O", "S", "R", "D", "W", "C")) return (int)ErrorCode.PRINT_INVALID_KEYS;
            if (!args["X"].IsFileExist()) return (int)ErrorCode.PRINT_X_MISSING;
            if (!args["I"].IsFileExist()) return (int)ErrorCode.PRINT_IMAGE_MISSING;
            // Exactly one of P, N or A must be given.
            if ((args["P"].IsExist() ? 1 : 0) + (args["N"].IsExist() ? 1 : 0) + (args["A"].IsExist() ? 1 : 0) != 1) return (int)ErrorCode.PRINT_PN_CONFLICT_OR_MISSING;
            // A value given with N is not tested here; it is resolved further down and written
            // into P.
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return (int)ErrorCode.PRINT_P_INVALID;
            if (args["A"].IsExist() && !args["A"].IsFilePath(utils.TargetExt)) return (int)ErrorCode.PRINT_A_INVALID;
            // L places the image by its top-left corner, O by its centre: only one of them.
            if (args["L"].IsExist() && args["O"].IsExist()) return (int)ErrorCode.PRINT_LO_CONFLICT;
            // L holds eight digits, four for x and four for y, which Execute reads with
            // ToInteger(0, 4) and ToInteger(4, 4); the tests reject 0000.
            if (args["L"].IsExist() && !args["L"].IsInteger(8)) return (int)ErrorCode.PRINT_L_INVALID;
            if (args["O"].IsExist() && !args["O"].IsPoint()) return (int)ErrorCode.PRINT_O_INVALID;
            if (args["S"].IsExist() && args["R"].IsExist()) return (int)ErrorCode.PRINT_SR_CONFLICT;
            if (args["S"].IsExist() && !args["S"].IsInteger(8)) return (int)ErrorCode.PRINT_S_INVALID;
            // R holds four digits read as per mille: 0500 halves the size and 1000 keeps it.
            if (args["R"].IsExist() && !args["R"].IsInteger(4)) return (int)ErrorCode.PRINT_R_INVALID;
            if (args["D"].IsExist() && !args["D"].IsIntegerInRange(-360, 360)) return (int)ErrorCode.PRINT_D_INVALID;
            if (args["W"].IsExist() && !args["W"].IsBoolean()) return (int)ErrorCode.PRINT_W_INVALID;
            // C and D print a changed bitmap, and PrintBitmap has no white switch.
            if (args["W"].IsExist() && (args["C"].IsExist() || args["D"].IsExist())) return (int)ErrorCode.PRINT_OPTION_CONFLICT;
            // Resolving N into P here means Execute never has to look at N.
            if (args["N"].IsExist())
            {
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return (int)ErrorCode.PRINT_N_INVALID;
            }
            if (args["C"].IsExist() && !args["C"].IsFileExist()) return (int)ErrorCode.PRINT_C_MISSING;
            return 0;
        }
        #endregion

        public override int Execute()
        {
            var option = new GTOPTION(0);
            // LoadXML fills option through ref; a false return stops before the image is opened.
            if (!Utility.LoadXML(args["X"].ToFilePath(), ref option)) return (int)ErrorCode.PRINT_X_LOADXML_FAILED;
            Bitmap image;
            // Any exception from the Bitmap constructor, such as for a file that is not an image,
            // maps to one code.
            try
            {
                image = new Bitmap(args["I"].ToFilePath());
            }
            catch
            {
                return (int)ErrorCode.PRINT_IMAGE_LOAD_FAILED;
            }
            if (args["C"].IsExist())
            {
                // ConvertColor replaces image through ref, and its negative codes are returned
                // unchanged.
                var ret = ConvertColorWithICCProfiles.ConvertColor(args["C"].ToFilePath(), ref image);
                if (ret < 0) return ret;
            }

            // Geometry in print dots; L, O and S are in 0.1 mm, 254 of them an inch.
            var map = Json.StructToMap(option);
            float scale = utils.GetPrintScale(map);
            // dots converts tenths of a millimetre to print dots. For an S of 02542540 the width
            // is 254 × scale / 254 = scale dots, one inch, and the height of 2540 gives ten
            // inches.
            float dots = scale / 254;
            var size = args["S"].IsExist()
                ? new SizeF(args["S"].ToInteger(0, 4) * dots, args["S"].ToInteger(4, 4) * dots)
                : new SizeF(image.Width / image.HorizontalResolution * scale, image.Height / image.VerticalResolution * scale);
            if (args["R"].IsExist())
                size = new SizeF(size.Width * args["R"].ToInteger() / 1000, size.Height * args["R"].ToInteger() / 1000);
            PointF location;
            if (args["L"].IsExist())
            {
                location = new PointF(args["L"].ToInteger(0, 4) * dots, args["L"].ToInteger(4, 4) * dots);
            }
            else
            {
                // Centred on the platen, then moved by O.
                var platen = utils.GetPlatenScale(map);
                // Example: a platen 1000 dots wide and an image 400 wide put x at 300; an O x of
                // -100 then moves it 100 × dots to the left.
                var offset = args["O"].IsExist() ? args["O"].ToPoint().Value : Point.Empty;
                location = new PointF((platen.Width - size.Width) / 2 + offset.X * dots,
                                      (platen.Height - size.Height) / 2 + offset.Y * dots);
            }
            var rect = new RectangleF(location, size);
            // rectangle is what the API receives; with D it is replaced by the turned one below.
            var rectangle = rect.Spread();
            if (args["D"].IsExist())
            {
                var angle = args["D"].ToInteger();
                // RotatesAtCenter takes radians, while RotateTransform further down takes degrees.
                var turned = rect.RotatesAtCenter(angle * Math.PI / 180).RectangleF();
                rectangle = turned.Spread();
                // The turned image keeps the image's pixels per dot.
                var pixels = image.Width / rect.Width;
                // A 90 degree turn of the 40 by 20 image gives a 20 by 40 bitmap, as the extract
                // test expects.
                var bitmap = new Bitmap((int)Math.Round(turned.Width * pixels), (int)Math.Round(turned.Height * pixels));
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    // Moving the origin to the centre, turning, then drawing the image centred on
                    // that origin keeps it inside the bitmap. Drawing at rect's size in pixels
                    // also applies any stretch from S or R.
                    graphics.TranslateTransform(bitmap.Width / 2f, bitmap.Height / 2f);
                    graphics.RotateTransform(angle);
                    graphics.DrawImage(image, -rect.Width * pixels / 2, -rect.Height * pixels / 2, rect.Width * pixels, rect.Height * pixels);
                }
                image = bitmap;
            }

            var printer_name = args["P"];
            if (args["A"].IsExist())
            {
                // With A the job goes to a file: the path goes into the settings and the dummy
                // driver takes the printer's place.
                option.szFileName = args["A"].ToFilePath();
                printer_name = utils.DummyDriver;
            }
            // A converted or turned image exists only in memory, so it goes as a bitmap; otherwise
            // the original file goes, together with W.
            if (args["C"].IsExist() || args["D"].IsExist())
                return GTApi.PrintBitmap(printer_name, option, rectangle, image);
            return GTApi.PrintFile(printer_name, option, rectangle, args["I"].ToFilePath(), args["W"].ToBoolean());
        }
    }
}
