using System;

namespace Dortenex.M.Framework.Essentials.Versioning
{
    /// <summary>
    /// A file version of up to four parts (major.minor.build.revision), compared part by part.
    /// </summary>
    public class FileVersion : IComparable<FileVersion>
    {
        public FileVersion(int major, int minor, int build, int revision = 0)
        {
            Major = major;
            Minor = minor;
            Build = build;
            Revision = revision;
        }

        public int Major { get; }

        public int Minor { get; }

        public int Build { get; }

        public int Revision { get; }

        /// <summary>
        /// Parses "major.minor[.build[.revision]]"; missing parts are 0.
        /// </summary>
        public static FileVersion Parse(string value)
        {
            var version = Version.Parse(value);
            // Version reports a missing build or revision as -1, and Math.Max turns it into 0, so
            // "2.1" becomes 2.1.0.0.
            return new FileVersion(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }

        public int CompareTo(FileVersion other)
        {
            // Any non-null version sorts after null.
            if (other == null) return 1;
            var result = Major.CompareTo(other.Major);
            if (result == 0) result = Minor.CompareTo(other.Minor);
            if (result == 0) result = Build.CompareTo(other.Build);
            return result == 0 ? Revision.CompareTo(other.Revision) : result;
        }

        public static bool operator <(FileVersion left, FileVersion right) => Comparer(left, right) < 0;

        public static bool operator >(FileVersion left, FileVersion right) => Comparer(left, right) > 0;

        private static int Comparer(FileVersion left, FileVersion right) => left == null ? (right == null ? 0 : -1) : left.CompareTo(right);

        public override string ToString() => $"{Major}.{Minor}.{Build}.{Revision}";
    }
}
