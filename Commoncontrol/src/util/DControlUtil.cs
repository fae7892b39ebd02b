using Model;
using System.Reflection;

namespace Common.util
{
    public class DControlUtil
    {
        /// <summary>
        /// A new DControl with every field of the given one, its id too.
        /// </summary>
        public static DControl createFrom(DControl dControl)
        {
            DControl entity = new DControl();
            foreach (PropertyInfo property in typeof(DControl).GetProperties())
            {
                if (property.CanWrite)
                {
                    property.SetValue(entity, property.GetValue(dControl, null), null);
                }
            }
            return entity;
        }
    }
}
