/*
 * Reads local printer information through WMI by enumerating every Win32_Printer instance. One
 * method reports whether a named printer is online, and the other finds the name of the default
 * printer.
 */
using System;
using System.Management;

namespace BelveTro.Common
{
    public static class Helper
    {
        public static bool? IsPrinterOnline(string printerName)
        {
            bool? ret = null;
            ManagementScope scope = new ManagementScope(ManagementPath.DefaultPath); //System.Management is needed for this function
            // Connect is called first, so a failure to reach WMI surfaces here as an exception.
            scope.Connect();
            SelectQuery q = new SelectQuery("select * from Win32_Printer");
            ManagementClass wmiPrinter = new ManagementClass("Win32_Printer");
            ManagementObjectSearcher s = new ManagementObjectSearcher(scope, q);

            using (ManagementObjectCollection coll = wmiPrinter.GetInstances())
            {
                foreach (var ret_val in coll)
                {
                    ManagementObject prnObj = (ManagementObject)ret_val;
                    // Names match case-insensitively and the loop does not stop at a match, so
                    // when several printers match, the last one decides. A null printerName throws
                    // here.
                    if (prnObj != null && prnObj["Name"].ToString().ToLower().Equals(printerName.ToLower()))
                    {
                        // WorkOffline set to true, or status code 7, gives false, and anything
                        // else gives true; if no printer matches, the result stays null.
                        if (prnObj["WorkOffline"].ToString().ToLower().Equals("true") || Convert.ToInt32(prnObj["PrinterStatus"]) == 7)
                        {
                            ret = false; //printer not physically connected
                        }
                        else
                        {
                            ret = true; //printer connected
                        }
                    }
                }
            }
            return ret;
        }

        public static string GetDefaultPrinter()
        {
            string ret = "";
            ManagementScope scope = new ManagementScope(ManagementPath.DefaultPath);
            scope.Connect();
            SelectQuery q = new SelectQuery("Select * from win32_printer");
            ManagementClass wmiPrinter = new ManagementClass("win32_printer");
            ManagementObjectSearcher s = new ManagementObjectSearcher(scope, q);

            using (ManagementObjectCollection coll = wmiPrinter.GetInstances())
            {
                foreach (var ret_val in coll)
                {
                    ManagementObject prnObj = (ManagementObject)ret_val;
                    if (prnObj != null)
                    {
                        // A missing Default value casts to a null bool? and is skipped. The first
                        // printer marked as default wins, and if none is found the method returns
                        // "".
                        bool? def = (bool?)prnObj["Default"];
                        if (def != null && (bool)def)
                        {
                            ret = prnObj["Name"].ToString();
                            break;
                        }
                    }
                }
            }
            return ret;
        }

    }




}
