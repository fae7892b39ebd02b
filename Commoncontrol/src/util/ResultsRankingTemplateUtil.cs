using Model;
using System.Reflection;

namespace Common.util
{
    public class ResultsRankingTemplateUtil
    {
        /// <summary>
        /// A new template with every field of the given one but its id.
        /// </summary>
        public static ResultsRankingTemplate createFrom(ResultsRankingTemplate template)
        {
            ResultsRankingTemplate entity = new ResultsRankingTemplate();
            foreach (PropertyInfo property in typeof(ResultsRankingTemplate).GetProperties())
            {
                if (property.CanWrite && property.Name != "id")
                {
                    property.SetValue(entity, property.GetValue(template, null), null);
                }
            }
            return entity;
        }
    }
}
