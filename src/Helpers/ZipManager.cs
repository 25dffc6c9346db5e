/*
 * Wraps System.IO.Compression for archiving and extraction: one method writes a new archive
 * holding one file, another adds a file to an existing archive, and two overloads extract either
 * beside the archive or into a subfolder named after it. When overwriting, both overloads send
 * every entry through a shared check that refuses paths resolving outside the target folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace RENBERIO.Fatca.Helpers {
  class ZipManager {

    public static void CreateArchive(string inputFileName, string outputFileName) {

      // FileMode.Create truncates any existing archive at this path, so its earlier entries are
      // lost.
      using (FileStream fs = new FileStream(outputFileName, FileMode.Create, FileAccess.Write))
      using (ZipArchive archive = new ZipArchive(fs, ZipArchiveMode.Create)) {
        // Only the bare file name is stored, so the source folder structure is not kept in the
        // archive.
        string entryName = Path.GetFileName(inputFileName);
        archive.CreateEntryFromFile(inputFileName, entryName, CompressionLevel.Optimal);
      }
    }

    public static void UpdateArchive(string inputFileName, string outputFileName) {
      // FileMode.Open requires the archive to exist already; adding a name that is already present
      // adds a second entry instead of replacing the first.
      using (FileStream fs = new FileStream(outputFileName, FileMode.Open, FileAccess.ReadWrite))
      using (ZipArchive archive = new ZipArchive(fs, ZipArchiveMode.Update)) {
        string entryName = Path.GetFileName(inputFileName);
        archive.CreateEntryFromFile(inputFileName, entryName, CompressionLevel.Optimal);
      }
    }

    public static List<string> ExtractArchive(string inputFileName, bool overrite = true) {
      string zipFolderPath = Path.GetDirectoryName(inputFileName);
      List<string> filesEntries = new List<string>();

      // Open zip archive
      using (ZipArchive archive = System.IO.Compression.ZipFile.Open(inputFileName, ZipArchiveMode.Read)) {
        // The list is built from raw entry names before any extraction, so it includes folder
        // entries too: for C:\in\a.zip and entry "docs/x.xml" it holds C:\in\docs/x.xml.
        filesEntries = archive.Entries.Select(x => Path.Combine(zipFolderPath, x.FullName)).ToList();

        if (overrite) {

          foreach (ZipArchiveEntry entry in archive.Entries) {

            string destinationPath = EntryPath(zipFolderPath, entry);
            string destinationDirectoryPath = Path.GetDirectoryName(destinationPath);

            // For a folder entry such as "docs/" the resolved path ends in a separator, so its
            // parent is the folder itself and empty folders still get created before the skip
            // below.
            if (!Directory.Exists(destinationDirectoryPath))
              Directory.CreateDirectory(destinationDirectoryPath);

            // this is actually a folder, don't need to explicitly create because it will throw. simply skip.
            if (entry.Name == "") {
              continue;
            }

            entry.ExtractToFile(destinationPath, true);
          }
        }
        else {
          // Without overwrite, extraction fails when a target file already exists.
          archive.ExtractToDirectory(zipFolderPath);
        }
      }

      return filesEntries;
    }

    public static string ExtractArchive(string inputFileName, string outputFolder, bool overrite = true) {
      string filename = Path.GetFileNameWithoutExtension(inputFileName);
      // For C:\in\report.zip and output folder C:\out, entries go under C:\out\report, and that
      // path is returned.
      string zipFolderPath = Path.Combine(outputFolder, filename);

      // Open zip archive
      using (ZipArchive archive = System.IO.Compression.ZipFile.Open(inputFileName, ZipArchiveMode.Read)) {
        if (overrite) {
          foreach (ZipArchiveEntry entry in archive.Entries) {

            string destinationPath = EntryPath(zipFolderPath, entry);
            string destinationDirectoryPath = Path.GetDirectoryName(destinationPath);

            if (!Directory.Exists(destinationDirectoryPath))
              Directory.CreateDirectory(destinationDirectoryPath);

            // this is actually a folder, don't need to explicitly create because it will throw. simply skip.
            if (entry.Name == "") {
              continue;
            }

            entry.ExtractToFile(destinationPath, true);
          }
        }
        else {
          archive.ExtractToDirectory(zipFolderPath);
        }
      }

      return zipFolderPath;
    }

    /// <summary>
    /// Full path of the entry in the folder; an entry that leads out of the folder is refused.
    /// </summary>
    private static string EntryPath(string zipFolderPath, ZipArchiveEntry entry) {
      string destinationPath = Path.GetFullPath(Path.Combine(zipFolderPath, entry.FullName));
      // The separator is appended so a sibling such as C:\out\pkg2 does not pass as inside
      // C:\out\pkg; an entry "../evil.txt" resolves to C:\out\evil.txt and is refused.
      if (!destinationPath.StartsWith(Path.GetFullPath(zipFolderPath + Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
        throw new IOException($"Элемент архива {entry.FullName} ведет за пределы папки {zipFolderPath}.");
      return destinationPath;
    }
  }
}
