/*
 * Holds a replaceable getter for the settings-files folder. Calling it before it is assigned
 * throws.
 */
using System;

namespace Rallavik.UseTerm.Abstract.Utils {
  public class Configuration_SettingsFilesFolder {
    public Func<string> Get = Functions.Undefined<string>();
  }
}
