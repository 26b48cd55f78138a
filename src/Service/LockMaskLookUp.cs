/*
 * Lists the lock-mask choices as label and criteria pairs, in a fixed order built in each
 * instance's constructor. Four labels share criteria zero and three Preferred labels share
 * PREFERRED_SITE_LOCK. A search by Criteria can therefore match several entries, while each
 * Description is distinct.
 */
using System.Collections.Generic;

namespace SLMLicenseProfiler.Service
{
    /// <summary>
    /// A plain pair with public fields, set by the constructor but writable afterwards.
    /// </summary>
    public class LOCKMASKINFO
    {
        public string Description;
        public long Criteria;

        public LOCKMASKINFO(string description, long criteria)
        {
            Description = description;
            Criteria = criteria;
        }
    }
    public class LockMaskLookUp
    {
        /// <summary>
        /// The public setter lets callers replace the list the constructor built.
        /// </summary>
        public List<LOCKMASKINFO> LockMaskLookUpList { get; set; }

        public const long PREFERRED_HARDWARE_LOCK = 4354L;
        public const long PREFERRED_SITE_LOCK = 525312L;
        public const long PREFERRED_NOVELL_LOCK = 132096L;

        public LockMaskLookUp()
        {
            // List order is insertion order, so index positions follow the Add calls below.
            LockMaskLookUpList = new List<LOCKMASKINFO>();

            LockMaskLookUpList.Add(new LOCKMASKINFO("Green Key", 0X0));
            LockMaskLookUpList.Add(new LOCKMASKINFO("Default", 0X0));
            LockMaskLookUpList.Add(new LOCKMASKINFO("Custom", 0x0));
            LockMaskLookUpList.Add(new LOCKMASKINFO("Preferred Hardware", PREFERRED_HARDWARE_LOCK));
            LockMaskLookUpList.Add(new LOCKMASKINFO("Preferred Network", PREFERRED_SITE_LOCK));
            LockMaskLookUpList.Add(new LOCKMASKINFO("Preferred Runtime", PREFERRED_SITE_LOCK));
            LockMaskLookUpList.Add(new LOCKMASKINFO("Preferred Installtime", PREFERRED_SITE_LOCK));
            LockMaskLookUpList.Add(new LOCKMASKINFO("Preferred Novell", PREFERRED_NOVELL_LOCK));
            // Each value from here through machine domain has exactly one bit set, so no two of
            // them overlap.
            LockMaskLookUpList.Add(new LOCKMASKINFO("TCP/IP hostname", 0x200)); //0x200, 512
            LockMaskLookUpList.Add(new LOCKMASKINFO("TCP/IP domain", 0x400)); //0x400, 1024
            LockMaskLookUpList.Add(new LOCKMASKINFO("IP", 0x800)); //0x800, 2048
            LockMaskLookUpList.Add(new LOCKMASKINFO("MAC", 0x1000)); //0x1000, 4096
            LockMaskLookUpList.Add(new LOCKMASKINFO("DISKMAC", 0x200000)); //0x200000 2097152
            LockMaskLookUpList.Add(new LOCKMASKINFO("login", 0x00010000)); //0x00010000 65536
            LockMaskLookUpList.Add(new LOCKMASKINFO("login domain", 0x00020000)); //0x00020000 131072
            LockMaskLookUpList.Add(new LOCKMASKINFO("machne name", 0x00040000)); //0x00040000 262144
            LockMaskLookUpList.Add(new LOCKMASKINFO("machine domain", 0x00080000)); //0x00080000 524288
            LockMaskLookUpList.Add(new LOCKMASKINFO("No custom locking", 0x0));
        }
    }
}
