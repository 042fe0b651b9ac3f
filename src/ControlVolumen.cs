/*
 * Reads and changes the volume and mute state of audio devices, found by their display name,
 * through the AudioSwitcher core audio controller. Each public operation resolves the name with
 * ObtenerDispositivo on one shared controller and then acts on the first device with that exact
 * name. When the name matches nothing, the setters do nothing and the getters return a fallback.
 * Exceptions are caught and printed to the console rather than passed to the caller.
 */
using System;
using System.Collections.Generic;
using AudioSwitcher.AudioApi.CoreAudio;

namespace Acciones_PC
{
    class ControlVolumen
    {
        /// <summary>
        /// Created once per process and used by every lookup except Test, which builds its own
        /// controller.
        /// </summary>
        public static CoreAudioController audioController = new CoreAudioController();

        /// <summary>
        /// Sets the device named "Speakers" to zero volume, mutes it, prints its name and volume,
        /// then blocks until a line is read from the console.
        /// </summary>
        public static void Test()
        {
            CoreAudioController controller = new CoreAudioController();
            IEnumerable<CoreAudioDevice> deviceList = controller.GetDevices();
            CoreAudioDevice dispositivo = null;
            foreach(CoreAudioDevice ca in deviceList)
            {
                // Matches only the exact name "Speakers"; with no such device, dispositivo stays
                // null and the next line throws.
                if(ca.Name == "Speakers")
                {
                    dispositivo = ca;
                    break;
                    
                }
            }

            dispositivo.Volume = 0;
            dispositivo.Mute(true);
            Console.WriteLine("Nombre dispositivo: " + dispositivo.Name);
            Console.WriteLine("Volumen actual: " + dispositivo.Volume);

            Console.ReadLine();


        }


        /// <summary>
        /// Returns the first device, in the order GetDevices yields them, whose Name equals the
        /// argument under case-sensitive ordinal comparison, or null when none does. If two devices
        /// share a name, only the first is ever reached.
        /// </summary>
        private static CoreAudioDevice ObtenerDispositivo(string nombreSpeaker)
        {
            IEnumerable<CoreAudioDevice> deviceList = audioController.GetDevices();
            CoreAudioDevice dispositivo = null;
            foreach (CoreAudioDevice ca in deviceList)
            {
                if (ca.Name == nombreSpeaker)
                {
                    dispositivo = ca;
                    break;

                }
            }

            return dispositivo;

        }

       public static void  BajarVolumen(string nombreSpeaker, double volumen)
        {
            try
            {
                CoreAudioDevice dispositivo = ObtenerDispositivo(nombreSpeaker);
                if (dispositivo != null)
                {
                    double actual = dispositivo.Volume;
                    actual -= volumen;
                    // Clamped at the bottom only: with volume 30 and volumen 45, actual becomes
                    // -15, so 0 is written.
                    dispositivo.Volume = actual >= 0 ? actual : 0;

                  

                }
            
                }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
        public static void SubirVolumen(string nombreSpeaker, double volumen)
        {
            try
            {
                CoreAudioDevice dispositivo = ObtenerDispositivo(nombreSpeaker);
                if (dispositivo != null)
                {
                    double actual = dispositivo.Volume;
                    actual += volumen;
                    // Capped at 100: a volume of 80 raised by 30 gives 110, so 100 is written.
                    dispositivo.Volume = actual <= 100 ? actual : 100;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }

        public static double getVolumenActual(string nombreSpeaker)
        {
            // -1 covers both an unknown name and a failure, so callers cannot tell those apart; a
            // found device gives its own Volume.
            double volumenActual = -1;
            try
            {
                CoreAudioDevice dispositivo = ObtenerDispositivo(nombreSpeaker);
                if (dispositivo != null)
                {
                    volumenActual = dispositivo.Volume;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
                volumenActual = -1;
            }
            return volumenActual;
        }

        public static bool getMuteado(string nombreSpeaker)
        {
            // false stands alike for unmuted, an unknown name and a failure.
            bool muteado = false;

            try
            {

                CoreAudioDevice dispositivo = ObtenerDispositivo(nombreSpeaker);
                if (dispositivo != null)
                {
                    muteado = dispositivo.IsMuted;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
                muteado = false;
            }
            return muteado;
        }
        

        /// <summary>
        /// A name that matches no device does nothing and prints nothing.
        /// </summary>
        public static void mutear(string nombreSpeaker)
        {
            try
            {
                CoreAudioDevice dispositivo = ObtenerDispositivo(nombreSpeaker);
                if (dispositivo != null)
                {
                   dispositivo.Mute(true);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);   
            }
           
        }


        public static void noMutear(string nombreSpeaker)
        {
            try
            {
                CoreAudioDevice dispositivo = ObtenerDispositivo(nombreSpeaker);
                if (dispositivo != null)
                {
                    dispositivo.Mute(false);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }


        public static List<string> getListaSpeakers()
        {
            List<string> listaSpeakers = new List<string>();
            try { 
                // Names are added in enumeration order, and devices that share a name each appear
                // once.
                IEnumerable<CoreAudioDevice> deviceList = audioController.GetDevices();
                
                foreach (CoreAudioDevice ca in deviceList)
                {
                    listaSpeakers.Add(ca.Name);

                }

                
            }
            catch (Exception e)
            {
              Console.WriteLine("Error: " + e.Message);
                // Replaces any names already gathered, so a failure partway through the
                // enumeration yields an empty list rather than a partial one.
                listaSpeakers = new List<string>();
            }
            return listaSpeakers;

        }



    }
}
