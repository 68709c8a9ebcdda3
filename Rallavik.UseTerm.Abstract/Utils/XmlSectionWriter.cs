using System.IO;
using System.Xml;

namespace Rallavik.UseTerm.Abstract.Utils {
  /// <summary>
  /// Writes XML without the declaration, as the body of a configuration section.
  /// </summary>
  public class XmlSectionWriter : XmlTextWriter {
    private readonly TextWriter writer;

    public XmlSectionWriter(TextWriter writer) : base(writer) {
      this.writer = writer;
    }

    public override void WriteStartDocument() { }

    public override void WriteStartDocument(bool standalone) { }

    public override string ToString() {
      Flush();
      return writer.ToString();
    }
  }
}
