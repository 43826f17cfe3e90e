/*
 * Records one reference module and the target modules to be adjusted against it, grouped by
 * cabinet ID. Targets are added and removed per cabinet and module ID, and a cabinet's group is
 * dropped once it becomes empty. Measured LV values are written onto the targets with
 * SetAdjustedValues. CalculateGain then scales each target's gains by its LV ratio to the
 * reference. ReferenceModule must be set before targets are added or gains are calculated.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ColorExpertCinema.Models
{
    class ColorimeterParam
    {
        public int ReferenceCabinet { get; set; }
        public Module ReferenceModule { get; set; }
        /// <summary>
        /// List.Find returns default(KeyValuePair) when a cabinet is absent, so callers detect a
        /// missing group by a null Value. The Module lists are shared by reference, so editing them
        /// changes this object.
        /// </summary>
        public List<KeyValuePair<int, List<Module>>> Adjust { get; }

        public ColorimeterParam()
        {
            Adjust = new List<KeyValuePair<int, List<Module>>>();
        }

        /// <summary>
        /// Adds a module to its cabinet's group, creating the group on first use. A module ID
        /// already in that group is ignored, so each pair of cabinet and module appears at most
        /// once.
        /// </summary>
        public void AddTargetModule(int cabinetId, Module module)
        {
            var area = Adjust.Find(x => x.Key == cabinetId);

            //skip if referenced
            if (cabinetId == ReferenceCabinet && module.moduleId == ReferenceModule.moduleId)
                return;

            if (area.Value != null)
            {
                if (!area.Value.Exists(m => m.moduleId == module.moduleId))
                    area.Value.Add(module);
            }
            else
            {
                Adjust.Add(new KeyValuePair<int, List<Module>>(cabinetId, new List<Module>() { module }));
            }
        }

        /// <summary>
        /// Returns the stored list itself when the cabinet exists, so the caller's changes show up
        /// in Adjust. Otherwise it returns a new empty list that is not stored.
        /// </summary>
        public List<Module> GetModulesOfCabinetId(int cabinetId)
        {
            var area = Adjust.Find(x => x.Key == cabinetId);
            if (area.Value != null)
            {
                return area.Value;
            }
            else
            {
                return new List<Module>();
            }
        }

        /// <summary>
        /// After the module is taken out, an empty group is removed so that GetSingleSelectedModule
        /// and the counts never see a cabinet with no modules.
        /// </summary>
        public void RemoveModule(int cabinetId, int moduleId)
        {
            var area = Adjust.Find(x => x.Key == cabinetId);
            if (area.Value != null)
            {
                var module = area.Value.Find(x => x.moduleId == moduleId);
                if (module != null)
                {
                    area.Value.Remove(module);
                }
                if (area.Value.Count == 0)
                {
                    // KeyValuePair compares by value, and area holds the same list reference as
                    // the stored entry, so Remove finds and deletes that entry.
                    Adjust.Remove(area);
                }
            }
        }

        /// <summary>
        /// Gives every target the same three LV readings, which CalculateGain then compares with
        /// the reference.
        /// </summary>
        public void SetAdjustedValues(int redLV, int greenLV, int blueLV)
        {
            foreach (var list in Adjust)
            {
                foreach (var module in list.Value)
                {
                    module.LVRed = redLV;
                    module.LVGreen = greenLV;
                    module.LVBlue = blueLV;
                }
            }
        }

        /// <summary>
        /// Requires at least one target, because indexing an empty Adjust throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Module GetSingleSelectedModule()
        {
            return Adjust[0].Value[0];
        }

        public int CountTargetModules()
        {
            int count = 0;
            foreach (var list in Adjust)
            {
                count += list.Value.Count;
            }
            return count;
        }

        /// <summary>
        /// Each gain equals the reference gain times the module's LV divided by the reference LV,
        /// rounded half up and clamped to 0..127. For example, reference LVRed 200 with gainR 100
        /// and module LVRed 180 gives 180/200*100+0.5 = 90.5, which becomes 90.
        /// </summary>
        public void CalculateGain()
        {
            foreach (var list in Adjust)
            {
                foreach (var module in list.Value)
                {
                    // Casting to double before dividing avoids integer division, which would
                    // truncate 180/200 to 0.
                    module.gainR = (int)(module.LVRed / (double)ReferenceModule.LVRed * ReferenceModule.gainR + 0.5);
                    module.gainR = module.gainR < 0 ? 0 : module.gainR;
                    module.gainR = module.gainR >= 127 ? 127 : module.gainR;

                    module.gainG = (int)(module.LVGreen / (double)ReferenceModule.LVGreen * ReferenceModule.gainG + 0.5);
                    module.gainG = module.gainG < 0 ? 0 : module.gainG;
                    module.gainG = module.gainG >= 127 ? 127 : module.gainG;

                    module.gainB = (int)(module.LVBlue / (double)ReferenceModule.LVBlue * ReferenceModule.gainB + 0.5);
                    module.gainB = module.gainB < 0 ? 0 : module.gainB;
                    module.gainB = module.gainB >= 127 ? 127 : module.gainB;
                }
            }
        }

        public List<Module> GetAllTargetModules()
        {
            List<Module> modules = new List<Module>();
            foreach (var item in Adjust)
            {
                modules.AddRange(item.Value);
            }
            return modules;
        }

        /// <summary>
        /// Produces a readable dump of the reference module and each cabinet's targets, and it
        /// reads ReferenceModule, so that must be set.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append("{");
            builder.Append("ReferenceCabinet: ");
            builder.Append(this.ReferenceCabinet);
            builder.Append(", ");
            builder.Append("ReferenceModule: {");
            builder.Append("moduleId: " + this.ReferenceModule.moduleId);
            builder.Append(", LVRed:" + this.ReferenceModule.LVRed);
            builder.Append(", LVGreen:" + this.ReferenceModule.LVGreen);
            builder.Append(", LVBlue:" + this.ReferenceModule.LVBlue);
            builder.Append(", gainR: " + this.ReferenceModule.gainR);
            builder.Append(", gainG: " +this.ReferenceModule.gainG);
            builder.Append(", gainB: " + this.ReferenceModule.gainB);
            builder.Append("}, ");
            builder.Append("Adjust: [");
            foreach (var item in this.Adjust)
            {
                builder.Append("{");
                builder.Append("cabinetId:" + item.Key);
                builder.Append(", module: [");
                foreach (var module in item.Value)
                {
                    builder.Append("{");
                    builder.Append("moduleId: " + module.moduleId);
                    builder.Append(", LVRed: " + module.LVRed);
                    builder.Append(", LVGreen: " + module.LVGreen);
                    builder.Append(", LVBlue: " + module.LVBlue);
                    builder.Append(", gainR: " + module.gainR);
                    builder.Append(", gainG: " + module.gainG);
                    builder.Append(", gainB: " + module.gainB);
                    builder.Append("}, ");
                }
                builder.Append("]");
                builder.Append("}");
            }
            builder.Append("]");
            builder.Append("}");
            return builder.ToString();
        }
    }
}
