/*
 * Builds placeholder getters that throw when called, marking a function not yet set.
 */
using System;

namespace Rallavik.UseTerm.Abstract.Utils {
  public class Functions {
    public static Func<T> Undefined<T>() {
      return () => {throw new Exception("Function is not set"); };
    }
  }
}
