/*
 * Maps a one- or two-letter action in the first command-line argument to a shutdown switch or to a
 * volume operation on a named device. The action is trimmed and upper-cased before matching, so "
 * bv " and "BV" select the same case. Device actions take the device name as the second argument,
 * and the volume changes also take an amount as the third; extra arguments are ignored. Results
 * and errors are written to standard output as text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;


namespace Acciones_PC
{
    class Program
    {
        static void Main(string[] args)
        {
                // With no arguments at all, nothing is changed and only a request for an action is
                // printed.
                if (args.Length > 0)
                {

                    switch (args[0].Trim().ToUpper())
                    {
                        case "A":
                            // /s, /h and /r are the shutdown tool's switches for shutting down,
                            // hibernating and restarting.
                            ControlApagado.Apagar("/s");
                            break;
                        case "S":
                            // S is accepted as an action but does nothing beyond printing this
                            // message.
                            Console.WriteLine("Solicitud de suspender el equipo: Función no implementada");
                            break;
                        case "H":
                            ControlApagado.Apagar("/h");
                            break;
                        case "R":
                            ControlApagado.Apagar("/r");
                            break;

                        case "BV":
                            // Needs the action, the device name and the amount; a device name that
                            // contains spaces must be quoted to arrive as one argument.
                            if (args.Length >= 3)
                            {
                                // acciones_PC BV <Nombre Dispositivo> <Volumen>
                                try
                                {
                                    // No thousands separators, so a decimal point of another
                                    // locale is refused instead of misread.
                                    ControlVolumen.BajarVolumen(args[1], Double.Parse(args[2], NumberStyles.Float));
                                }
                                catch (Exception e)
                                {
                                    // Catches a number that fails to parse; device errors are
                                    // already caught and printed inside BajarVolumen.
                                    Console.WriteLine("Error: " + e.Message);
                                }
                            }
                            else
                            {
                                Console.WriteLine("Faltan parámetros");
                            }
                            break;
                        case "SV":
                            if (args.Length >= 3)
                            {
                                // acciones_PC SV <Nombre Dispositivo> <Volumen>
                                try
                                {
                                    // For example, SV Speakers 10 raises that device by 10,
                                    // stopping at 100.
                                    ControlVolumen.SubirVolumen(args[1], Double.Parse(args[2], NumberStyles.Float));
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine("Error: " + e.Message);
                                }
                            }
                            else
                            {
                                Console.WriteLine("Faltan parámetros");
                            }
                            break;

                        case "GV":
                            if (args.Length >= 2)
                            {
                                // acciones_PC GV <Nombre Dispositivo> 
                                double volumen = ControlVolumen.getVolumenActual(args[1]);
                                // Prints -1 when the name matches no device or the read fails; the
                                // number is formatted with the current culture.
                                Console.WriteLine(volumen);

                            }
                            else
                            {
                                Console.WriteLine("Faltan parámetros");
                            }
                            break;

                        case "GM":
                            if (args.Length >= 2)
                            {
                                // acciones_PC GM <Nombre Dispositivo> 
                                bool muteado = ControlVolumen.getMuteado(args[1]);

                                // "Si" only when muted; a missing device also prints "No".
                                Console.WriteLine(muteado ? "Si" : "No");
                            }
                            else
                            {
                                Console.WriteLine("Faltan parámetros");
                            }
                            break;
                        // M and NM print nothing on success, and nothing when the name is unknown
                        // either.
                        case "M":
                            if (args.Length >= 2)
                            {
                                // acciones_PC M <Nombre Dispositivo> 
                                ControlVolumen.mutear(args[1]);

                            }
                            else
                            {
                                Console.WriteLine("Faltan parámetros");
                            }
                            break;
                        case "NM":
                            if (args.Length >= 2)
                            {
                                // acciones_PC NM <Nombre Dispositivo> 
                                ControlVolumen.noMutear(args[1]);

                            }
                            else
                            {
                                Console.WriteLine("Faltan parámetros");
                            }
                            break;

                        case "LS":
                            // Needs no further arguments; the header is printed even when no
                            // device is found or the enumeration fails.
                            List<string> listaSpeakers = ControlVolumen.getListaSpeakers();
                            Console.WriteLine("Lista de dispositivos:");
                            foreach (string speaker in listaSpeakers)
                                Console.WriteLine(speaker);
                            break;


                        default:
                            // Echoes the normalised action, so the message shows it trimmed and
                            // upper-cased.
                            Console.WriteLine("La acción especificada no existe: " + args[0].Trim().ToUpper());
                            break;
                    }
                }
                else
                {
                    Console.WriteLine("Debe especificar una acción");
                }
        }


}





}
