/*
 * Forwards reads, lookups by message code, listing, inserts, updates and deletes of
 * CfgMessageTranslate rows to CfgMessageTranslateDal without changing them.
 */
namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    public class CfgMessageTranslateBll
    {
        readonly CfgMessageTranslateDal cfgMessageTranslateDal = new CfgMessageTranslateDal();

        public CfgMessageTranslate get(int id)
        {
            return cfgMessageTranslateDal.get(id);
        }

        /// <summary>
        /// The data layer's update result is dropped, and the caller gets back its own object.
        /// </summary>
        public CfgMessageTranslate update(CfgMessageTranslate cfgMessageTranslate)
        {
            cfgMessageTranslateDal.update(cfgMessageTranslate);
            return cfgMessageTranslate;
        }

        public CfgMessageTranslate getByMessageCode(string messageCode)
        {
            return cfgMessageTranslateDal.getByMessageCode(messageCode);
        }

        public List<CfgMessageTranslate> findAll()
        {
            return cfgMessageTranslateDal.findAll();
        }

        public int delete(int id)
        {
            return cfgMessageTranslateDal.delete(id);
        }

        /// <summary>
        /// Unlike update, the entity returned by the data layer is handed back, so callers should
        /// use the return value.
        /// </summary>
        public CfgMessageTranslate insert(CfgMessageTranslate entity)
        {
            return cfgMessageTranslateDal.insert(entity);
        }
    }
}
