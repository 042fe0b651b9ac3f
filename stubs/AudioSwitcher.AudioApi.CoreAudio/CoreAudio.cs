// A stand-in for the AudioSwitcher.AudioApi.CoreAudio package and the Windows audio devices behind
// it: the NuGet registry here does not serve the package, and these machines have no sound devices.
// The devices live in the text file that AUDIO_DEVICES names, one a line, Name;Volume;Muted in the
// invariant culture (e.g. Speakers;50;False). Only the members that ControlVolumen calls are here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace AudioSwitcher.AudioApi.CoreAudio
{
    public class CoreAudioController
    {
        /// <summary>
        /// Reads the devices from the file at each call; no variable or no file gives no devices.
        /// </summary>
        public IEnumerable<CoreAudioDevice> GetDevices()
        {
            List<CoreAudioDevice> dispositivos = new List<CoreAudioDevice>();
            string archivo = Environment.GetEnvironmentVariable("AUDIO_DEVICES");
            if (!String.IsNullOrEmpty(archivo) && File.Exists(archivo))
            {
                string[] lineas = File.ReadAllLines(archivo);
                for (int i = 0; i < lineas.Length; i++)
                {
                    string[] campos = lineas[i].Split(';');
                    dispositivos.Add(new CoreAudioDevice(archivo, i, campos[0],
                        Double.Parse(campos[1], CultureInfo.InvariantCulture), Boolean.Parse(campos[2])));
                }
            }
            return dispositivos;
        }
    }

    public class CoreAudioDevice
    {
        private readonly string archivo;
        private readonly int linea;
        private double volumen;

        internal CoreAudioDevice(string archivo, int linea, string nombre, double volumen, bool muteado)
        {
            this.archivo = archivo;
            this.linea = linea;
            Name = nombre;
            this.volumen = volumen;
            IsMuted = muteado;
        }

        public string Name { get; }

        public bool IsMuted { get; private set; }

        public double Volume
        {
            get { return volumen; }
            set
            {
                volumen = value;
                Guardar();
            }
        }

        public void Mute(bool mute)
        {
            IsMuted = mute;
            Guardar();
        }

        /// <summary>
        /// Writes this device's line back to the file, so the program's next run sees the change.
        /// </summary>
        private void Guardar()
        {
            string[] lineas = File.ReadAllLines(archivo);
            lineas[linea] = String.Format(CultureInfo.InvariantCulture, "{0};{1};{2}", Name, volumen, IsMuted);
            File.WriteAllLines(archivo, lineas);
        }
    }
}
