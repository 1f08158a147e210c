/*
 * Finishing SubForm asks for a garbage collection before returning true; resuming does no other
 * work and also returns true.
 */
using java.lang;

namespace form
{
//-------------------サブフォーム--------------------
    public partial class SubForm : MyFormBase
    {
        public override bool Finish()
        {
            // 終了するときに軽く掃除
            JSystem.Gc();

            return true;
        }

        // 他のフォームから戻ってくるとき
        public override bool Resume()
        {
            return true;
        }
    }
}
