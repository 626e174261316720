using System;

namespace FEZConfig.Updater.SpiderII
{
    /// <summary>
    /// Second page of the Spider II wizard: the Other wizard's firmware page, which hands the
    /// updater on to the Other wizard's step 3.
    /// </summary>
    public class SpiderIIForm_Step2 : FEZConfig.Updater.Other.Other_Step2
    {
        public SpiderIIForm_Step2(TinyConfiguaration tinycfg) : base(tinycfg)
        {
            this.Name = "SpiderIIForm_Step2";
        }

        public Updater spiderII_updater
        {
            get { return other_updater; }
            set { other_updater = value; }
        }
    }
}
