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
        public override int Check()
        {
            if (!args.AllowKeys("", "X", "I", "P", "N", "A", "L", "O", "S", "R", "D", "W", "C")) return -3101;
            if (!args["X"].IsFileExist()) return -3102;
            if (!args["I"].IsFileExist()) return -3103;
            // Exactly one of P, N or A must be given.
            if ((args["P"].IsExist() ? 1 : 0) + (args["N"].IsExist() ? 1 : 0) + (args["A"].IsExist() ? 1 : 0) != 1) return -3104;
            if (args["P"].IsExist() && !args["P"].IsPrinter() && !args["P"].IsIPAddress()) return -3105;
            if (args["A"].IsExist() && !args["A"].IsFilePath(utils.TargetExt)) return -3106;
            // L places the image by its top-left corner, O by its centre: only one of them.
            if (args["L"].IsExist() && args["O"].IsExist()) return -3116;
            if (args["L"].IsExist() && !args["L"].IsInteger(8)) return -3107;
            if (args["O"].IsExist() && !args["O"].IsPoint()) return -3117;
            if (args["S"].IsExist() && args["R"].IsExist()) return -3108;
            if (args["S"].IsExist() && !args["S"].IsInteger(8)) return -3109;
            if (args["R"].IsExist() && !args["R"].IsInteger(4)) return -3110;
            if (args["D"].IsExist() && !args["D"].IsIntegerInRange(-360, 360)) return -3112;
            if (args["W"].IsExist() && !args["W"].IsBoolean()) return -3111;
            // C and D print a changed bitmap, and PrintBitmap has no white switch.
            if (args["W"].IsExist() && (args["C"].IsExist() || args["D"].IsExist())) return -3115;
            if (args["N"].IsExist())
            {
                if (args["N"].IsIPAddress())
                    args["P"] = args["N"];
                else if (args["N"].IsHostName())
                    args["P"] = args["N"].ToIPAddress();
                else
                    return -3118;
            }
            if (args["C"].IsExist() && !args["C"].IsFileExist()) return -3119;
            return 0;
        }
        #endregion

        public override int Execute()
        {
            var option = new GTOPTION(0);
            if (!Utility.LoadXML(args["X"].ToFilePath(), ref option)) return -3201;
            Bitmap image;
            try
            {
                image = new Bitmap(args["I"].ToFilePath());
            }
            catch
            {
                return -3202;
            }
            if (args["C"].IsExist())
            {
                var ret = ConvertColorWithICCProfiles.ConvertColor(args["C"].ToFilePath(), ref image);
                if (ret < 0) return ret;
            }

            // Geometry in print dots; L, O and S are in 0.1 mm, 254 of them an inch.
            var map = Json.StructToMap(option);
            float scale = utils.GetPrintScale(map);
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
                var offset = args["O"].IsExist() ? args["O"].ToPoint().Value : Point.Empty;
                location = new PointF((platen.Width - size.Width) / 2 + offset.X * dots,
                                      (platen.Height - size.Height) / 2 + offset.Y * dots);
            }
            var rect = new RectangleF(location, size);
            var rectangle = rect.Spread();
            if (args["D"].IsExist())
            {
                var angle = args["D"].ToInteger();
                var turned = rect.RotatesAtCenter(angle * Math.PI / 180).RectangleF();
                rectangle = turned.Spread();
                // The turned image keeps the image's pixels per dot.
                var pixels = image.Width / rect.Width;
                var bitmap = new Bitmap((int)Math.Round(turned.Width * pixels), (int)Math.Round(turned.Height * pixels));
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.TranslateTransform(bitmap.Width / 2f, bitmap.Height / 2f);
                    graphics.RotateTransform(angle);
                    graphics.DrawImage(image, -rect.Width * pixels / 2, -rect.Height * pixels / 2, rect.Width * pixels, rect.Height * pixels);
                }
                image = bitmap;
            }

            var printer_name = args["P"];
            if (args["A"].IsExist())
            {
                option.szFileName = args["A"].ToFilePath();
                printer_name = utils.DummyDriver;
            }
            if (args["C"].IsExist() || args["D"].IsExist())
                return GTApi.PrintBitmap(printer_name, option, rectangle, image);
            return GTApi.PrintFile(printer_name, option, rectangle, args["I"].ToFilePath(), args["W"].ToBoolean());
        }
    }
}
