/*
 * Keeps ranking templates keyed by control: get and delete take a dControlId rather than a row id.
 * copyFromDControlId clones the source control's template with
 * ResultsRankingTemplateUtil.createFrom, points the clone at the target control and inserts it,
 * and does nothing when the source has no template.
 */
namespace Bll
{
    using Model;
    using Dal;

    public class ResultsRankingTemplateBll
    {
        private readonly ResultsRankingTemplateDal resultsRankingTemplateDal = new ResultsRankingTemplateDal();

        public ResultsRankingTemplate insert(ResultsRankingTemplate entity)
        {
            return resultsRankingTemplateDal.insert(entity);
        }

        public ResultsRankingTemplate update(ResultsRankingTemplate entity)
        {
            resultsRankingTemplateDal.update(entity);
            // The argument is returned as is; the data layer's update result is not passed on.
            return entity;
        }

        public ResultsRankingTemplate get(int dControlId)
        {
            return resultsRankingTemplateDal.get(dControlId);
        }

        public int delete(int dControlId)
        {
            return resultsRankingTemplateDal.delete(dControlId);
        }

        internal ResultsRankingTemplate copyFrom(int dControlId)
        {
            ResultsRankingTemplate source = get(dControlId);
            return insert(source);
        }

        public void copyFromDControlId(int fromDControlId, int toDControlId)
        {
            ResultsRankingTemplate source = get(fromDControlId);
            // A control without a template leaves the target untouched.
            if (source == null) return;
            // A new entity is built from the source so the loaded source object is not changed;
            // only dControlId is then set to the target.
            ResultsRankingTemplate entity = Common.util.ResultsRankingTemplateUtil.createFrom(source);
            entity.dControlId = toDControlId;
            insert(entity);
        }

        internal void deleteByDControlId(int dControlId)
        {
            // Same operation as delete, reachable only from inside this assembly.
            delete(dControlId);
        }
    }
}
