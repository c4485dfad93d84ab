// Stand-in for the host application's licence client (torneTec.SystemDesk.LMCouple and
// torneTec.SystemDesk.Security). It stands for the licence server and always refuses: no licence
// is held here.
namespace torneTec.SystemDesk.LMCouple
{
    using torneTec.SystemDesk.Security;

    public static class LMCouple
    {
        /// <summary>Returns the highest licence held; the stand-in holds none.</summary>
        public static LicenseObject GetHighestHeldLicense()
        {
            return null;
        }
    }
}

namespace torneTec.SystemDesk.Security
{
    public class LicenseObject
    {
        private LicenseObject()
        {
        }

        public bool LicenseIsValid { get; private set; }
    }
}
