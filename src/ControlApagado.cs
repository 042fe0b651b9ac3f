/*
 * Starts the Windows shutdown tool with whatever switches the caller passes and returns at once,
 * without waiting for it to finish; a failure to start it is printed, not thrown.
 */
using System;
using System.Diagnostics;

namespace Acciones_PC
{
    class ControlApagado
    {

        public static void Apagar(string parametro)
        {
            try
            {
                var process = new Process();
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.FileName = "shutdown.exe";
                process.StartInfo.Arguments = parametro;
                process.Start();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }


        }


    }

}
