/*
 * Turns URIs into file names and paths. File URIs give local paths; any other URI gives its text.
 */
using System;
using System.IO;

namespace Rallavik.UseTerm.Abstract.Utils {
  public static class PathRoutines {
    public static string GetFileName(Uri uri) {
      return uri == null ? null : Path.GetFileName(uri.ToString());
    }
    public static string GetFilePath(this Uri fileUri) {
      return (fileUri.Scheme == Uri.UriSchemeFile)
        ? fileUri.LocalPath
        : fileUri.ToString();
    }
    public static string GetParentFolderPath(Uri fileOrFolderUri) {
      if (fileOrFolderUri.Segments.Length == 1)
        return "";
      var s = fileOrFolderUri.ToString();
      var k = s.TrimEnd('/').LastIndexOf("/");
      return k <= 0
        ? ""
        : GetFilePath(new Uri(s.Substring(0, k + 1)));
    }
  }
}
