namespace Bll
{
    using Model;
    using Dal;

    /// <summary>
    /// The project's settings; the program reads and writes row 1.
    /// </summary>
    public class CfgBll
    {
        readonly CfgDal cfgDal = new CfgDal();

        public Cfg get(int id)
        {
            return cfgDal.get(id);
        }

        public Cfg update(Cfg cfg)
        {
            cfgDal.update(cfg);
            return cfg;
        }
    }
}
