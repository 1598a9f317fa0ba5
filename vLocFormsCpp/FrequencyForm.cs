using System;
using System.IO;

namespace vLocFormsCpp
{
  public partial class FrequencyForm
  {
    public override void PackData() {
      throw new NotImplementedException();
    }

    public override void UnpackData() {
      throw new NotImplementedException();
    }

    protected void GenerateCode(StreamWriter stream) {
      throw new NotImplementedException();
    }
  }
}
