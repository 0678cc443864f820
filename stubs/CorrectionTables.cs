// Stand-in for the national correction tables (S-JTSK to JTSK03 in jtskdla/jtskdfi, and S-42 in
// s42dla/s42dfi), which cannot be had here. Every correction stays at zero, so with this file
// JTSK equals JTSK03, GK-15 equals GK-15/03 and GK-21 equals GK-21/03.
namespace CorrectionDensity
{
    public partial class Coordsk
    {
        private void FillJTSKdla()
        {
        }

        private void FillJTSKdfi()
        {
        }

        private void FillS42dla()
        {
        }

        private void FillS42dfi()
        {
        }
    }
}
