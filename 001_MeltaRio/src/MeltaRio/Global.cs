/*
 * Process-wide static state: App.OnStartup fills the paths, arguments, settings, map library and
 * its handle in that order, and OnExit releases the library and handle and resets them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using System.Threading;
using System.Windows;
using ACT.ActMapIxtador;

namespace MeltaRio
{
    internal static class Global
    {
        public static ActMapIxtadorLibrary ActMapIxtador { get; set; } = null;

        /// <summary>
        /// Comes from CreateItrfObject after the library loads; OnExit deletes it only while it is
        /// non-zero, then resets it to IntPtr.Zero.
        /// </summary>
        public static IntPtr ItrfObj { get; set; } = IntPtr.Zero;

        public static string StartUpPath { get; set; } = null;

        public static string SettingsFilePath { get; set; } = null;

        public static string DocPath { get; set; } = null;

        public static string SamplePath { get; set; } = null;

        public static string LocalApplicationDataPath { get; set; } = null;

        public static string CachePath { get; set; } = null;

        public static List<string> Args { get; set; }

        public static Settings Settings { get; set; }

        public static Mutex MutexProcessing { get; set; } = new Mutex();

        /// <summary>
        /// Allowing all Unicode ranges leaves Japanese text unescaped in written JSON.
        /// </summary>
        public static JsonSerializerOptions JsonOption = new JsonSerializerOptions()
        {
            Encoder = JavaScriptEncoder.Create(UnicodeRanges.All),
            WriteIndented = true,
        };
    }
}
