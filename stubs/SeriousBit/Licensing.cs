// Stand-in for SeriousBit.Licensing: no serial is ever accepted (no key is made), and the usage-count trial keeps its count in a file under local application data.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SeriousBit.Licensing
{
    /// <summary>Holds an application's serial data; a serial is never found valid.</summary>
    public class SerialsManager
    {
        public SerialsManager(string applicationId, string serialData)
        {
            ApplicationId = applicationId;
            SerialData = serialData ?? "";
        }

        public string ApplicationId { get; }
        public string SerialData { get; }
        public string PublicKey { get; set; }

        /// <summary>Always false: this stand-in validates no serial.</summary>
        public bool IsValid(string serial) { return false; }
    }

    /// <summary>
    /// A trial that allows MaxUsage uses (TrialUses unless set). Each Update adds one use to a
    /// count kept in local storage with a checksum; a count whose checksum does not match marks
    /// the trial hacked.
    /// </summary>
    public class UsageBomb
    {
        private readonly string file;
        private int used;

        public const int TrialUses = 10;

        public UsageBomb(SerialsManager serials)
        {
            MaxUsage = TrialUses;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SeriousBit");
            Directory.CreateDirectory(folder);
            file = Path.Combine(folder, Checksum(serials.ApplicationId) + ".usage");
            if (!File.Exists(file)) return;
            string[] parts = File.ReadAllText(file).Split(':');
            IsHacked = parts.Length != 2 || !int.TryParse(parts[0], out used) || parts[1] != Checksum(parts[0]);
        }

        public int MaxUsage { get; set; }
        public bool IsHacked { get; }
        public int UsageLeft { get { return Math.Max(0, MaxUsage - used); } }
        public bool IsTrialActive { get { return !IsHacked && UsageLeft > 0; } }

        public void Update()
        {
            used++;
            File.WriteAllText(file, used + ":" + Checksum(used.ToString()));
        }

        private static string Checksum(string text)
        {
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""))).Replace("-", "").Substring(0, 16);
        }
    }
}
