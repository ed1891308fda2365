/*
 * Builds mbox writers: each call wraps the creation parameters in a new, uncached execution
 * object.
 */
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.MboxWriter {
	 public class MboxWriterFactory : IWriterFactory {
		  public override IWriter CreateInstance (CreateWriterParams p_objCreateParam) {
				return new MboxWriterExecution (p_objCreateParam);
		  }
	 }
}
