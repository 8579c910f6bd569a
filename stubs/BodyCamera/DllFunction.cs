// Stand-in for the body-worn camera (执法仪) and its vendor DLL, which the dialogs reach through
// SystemLibrary.DllFunction. No device exists here, so this is one camera kept in memory: serial,
// device code, officer number, passwords, version, the 11-digit settings string, SD space and clock,
// with factory reset, format and the two USB disk modes. Only the calls the dialogs make.
// Plug() puts a factory-new camera on the line; a test unplugs it with Attached = false (the connect
// fails) or gives it an empty Handle.
using System;
using System.Globalization;
using System.Text;

namespace SystemLibrary
{
    public static class DllFunction
    {
        private const string FactoryPassword = "000000";
        private const string FactoryReso = "00100000000";
        private const long SdCapacityMB = 30436;

        /// <summary>False while the camera is unplugged: Zfy_Connect then fails.</summary>
        public static bool Attached = true;

        /// <summary>The handle the camera hands out on connect; every other call needs it.</summary>
        public static string Handle = "ZFY1";

        /// <summary>"" while the camera is a camera; "RW" or "RO" once switched to a USB disk.</summary>
        public static string DiskMode = "";

        private static string serial, machine, policeNumber, psw, pswApp, reso, version;
        private static long sdRemainMB;
        private static DateTime clockSetTo, clockSetAt;

        static DllFunction()
        {
            Plug();
        }

        /// <summary>A new camera as it leaves the factory, plugged in.</summary>
        public static void Plug()
        {
            Attached = true;
            Handle = "ZFY1";
            DiskMode = "";
            serial = "A00000001";
            machine = "";
            policeNumber = "";
            version = "V1.0.0";
            sdRemainMB = 12800;
            clockSetTo = new DateTime(2020, 1, 1);
            clockSetAt = DateTime.Now;
            ResetSettings();
        }

        private static void ResetSettings()
        {
            psw = FactoryPassword;
            pswApp = "111111";
            reso = FactoryReso;
        }

        private static bool Ready(string conn)
        {
            return Attached && DiskMode == "" && conn == Handle && Handle != "";
        }

        private static bool Fits(string value, int min, int max)
        {
            if (value == null || value.Length < min || value.Length > max) return false;
            foreach (char c in value)
            {
                if (!char.IsLetterOrDigit(c) && c != '-') return false;
            }
            return true;
        }

        private static bool Get(StringBuilder buffer, string conn, string value)
        {
            buffer.Clear();
            if (!Ready(conn)) return false;
            buffer.Append(value);
            return true;
        }

        public static bool Zfy_Connect(StringBuilder connect)
        {
            connect.Clear();
            if (!Attached) return false;
            connect.Append(Handle);
            DiskMode = "";
            return true;
        }

        public static bool Get_Serial(StringBuilder buffer, string conn) { return Get(buffer, conn, serial); }
        public static bool Get_Machine(StringBuilder buffer, string conn) { return Get(buffer, conn, machine); }
        public static bool Get_PoliceNumber(StringBuilder buffer, string conn) { return Get(buffer, conn, policeNumber); }
        public static bool Get_Psw(StringBuilder buffer, string conn) { return Get(buffer, conn, psw); }
        public static bool Get_Psw_App(StringBuilder buffer, string conn) { return Get(buffer, conn, pswApp); }
        public static bool Get_Version(StringBuilder buffer, string conn) { return Get(buffer, conn, version); }
        public static bool Get_Reso(StringBuilder buffer, string conn) { return Get(buffer, conn, reso); }
        public static bool Get_SDremain(StringBuilder buffer, string conn) { return Get(buffer, conn, sdRemainMB + "MB"); }

        /// <summary>The camera's clock as yyyyMMddHHmmss.</summary>
        public static bool Get_MacTime(StringBuilder buffer, string conn)
        {
            DateTime now = clockSetTo + (DateTime.Now - clockSetAt);
            return Get(buffer, conn, now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
        }

        /// <summary>The serial is nine letters or digits.</summary>
        public static bool Set_Serial(string value, string conn)
        {
            if (!Ready(conn) || !Fits(value, 9, 9)) return false;
            serial = value;
            return true;
        }

        public static bool Set_Machine(string value, string conn)
        {
            if (!Ready(conn) || !Fits(value, 1, 14)) return false;
            machine = value;
            return true;
        }

        public static bool Set_PoliceNumber(string value, string conn)
        {
            if (!Ready(conn) || !Fits(value, 1, 14)) return false;
            policeNumber = value;
            return true;
        }

        public static bool Set_Psw(string value, string conn)
        {
            if (!Ready(conn) || value == null || value.Length < 1 || value.Length > 6) return false;
            psw = value;
            return true;
        }

        public static bool Set_Psw_App(string value, string conn)
        {
            if (!Ready(conn) || value == null || value.Length < 1 || value.Length > 6) return false;
            pswApp = value;
            return true;
        }

        /// <summary>Eleven digits, one setting each.</summary>
        public static bool Set_Reso(string value, string conn)
        {
            if (!Ready(conn) || value == null || value.Length != 11) return false;
            foreach (char c in value)
            {
                if (c < '0' || c > '9') return false;
            }
            reso = value;
            return true;
        }

        /// <summary>Sets the camera's clock to the computer's.</summary>
        public static bool Time_sync(string conn)
        {
            if (!Ready(conn)) return false;
            clockSetTo = clockSetAt = DateTime.Now;
            return true;
        }

        /// <summary>Factory settings: passwords and the settings string; the identity stays.</summary>
        public static bool Reset_Param(string conn)
        {
            if (!Ready(conn)) return false;
            ResetSettings();
            return true;
        }

        /// <summary>Empties the SD card.</summary>
        public static bool format(string conn)
        {
            if (!Ready(conn)) return false;
            sdRemainMB = SdCapacityMB;
            return true;
        }

        /// <summary>Shows the camera to the computer as a read/write USB disk.</summary>
        public static bool Msdc(string conn)
        {
            if (!Ready(conn)) return false;
            DiskMode = "RW";
            return true;
        }

        /// <summary>Shows the camera to the computer as a read-only USB disk.</summary>
        public static bool Msdc_ROnly(string conn)
        {
            if (!Ready(conn)) return false;
            DiskMode = "RO";
            return true;
        }
    }
}
