using System.Collections.Generic;

namespace ColorExpertCinema
{
    /// <summary>
    /// One cabinet of the wall with its modules. -1 in an edge means it was not read yet.
    /// </summary>
    public class Cabinet
    {
        public int cabinetId { get; set; }
        public List<Module> module { get; set; } = new List<Module>();
        public string serialNumber { get; set; } = "";
        public string projectCode { get; set; } = "";
        public int edgeTop { get; set; } = -1;
        public int edgeBottom { get; set; } = -1;
        public int edgeLeft { get; set; } = -1;
        public int edgeRight { get; set; } = -1;
    }
}
