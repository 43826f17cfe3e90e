namespace ColorExpertCinema
{
    /// <summary>
    /// One module of a cabinet; moduleId is its 0-based index. -1 in a gain, edge or level means
    /// no value was read or imported.
    /// </summary>
    public class Module
    {
        public int moduleId { get; set; }
        public int gainR { get; set; } = -1;
        public int gainG { get; set; } = -1;
        public int gainB { get; set; } = -1;
        public int edgeTop { get; set; } = -1;
        public int edgeBottom { get; set; } = -1;
        public int edgeLeft { get; set; } = -1;
        public int edgeRight { get; set; } = -1;
        public int LVRed { get; set; } = -1;
        public int LVGreen { get; set; } = -1;
        public int LVBlue { get; set; } = -1;
        public string pc { get; set; } = "";
        public string sn { get; set; } = "";
    }
}
