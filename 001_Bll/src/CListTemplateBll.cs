using Dal;
using Model;


namespace Bll
{
    /// <summary>
    /// Templates are looked up and deleted by the control id they belong to, not by their own id.
    /// </summary>
    public class CListTemplateBll
    {
        private readonly CListTemplateDal cListTemplateDal = new CListTemplateDal();

        public CListTemplate insert(CListTemplate entity)
        {
           return  cListTemplateDal.insert(entity);
        }

        /// <summary>
        /// Returns the entity exactly as passed in, whatever row count the update reports.
        /// </summary>
        public CListTemplate update(CListTemplate entity)
        {

            cListTemplateDal.update(entity);
            return entity;
        }


        public CListTemplate get(int dControlId)
        {
            return cListTemplateDal.get(dControlId);
        }

        public int delete(int dControlId)
        {

            return cListTemplateDal.delete(dControlId);
        }

        /// <summary>
        /// Inserts the fetched object itself, so the new row carries every field the lookup
        /// returned.
        /// </summary>
        internal CListTemplate copyFrom(int cListTemplateId)
        {
            CListTemplate beCopiedModel = this.get(cListTemplateId);
            return insert(beCopiedModel);
        }
        /// <summary>
        /// Copies the layout of one control's template onto another control. If the source control
        /// has no template, nothing is written and nothing is thrown.
        /// </summary>
        public void copyFromDControlId(int fromDControlId, int toDControlId)
        {
            CListTemplate beCopiedModel = this.get(fromDControlId);
            if (beCopiedModel == null)
            {
                return;
            }
            // A fresh object takes no id from the source and is tied to the target control. Only
            // the fields listed below are copied, so a field added to CListTemplate must also be
            // added here or copies will keep its default.
            CListTemplate corpedModel = new CListTemplate();
            corpedModel.dControlId = toDControlId;
            corpedModel.templateWidth = beCopiedModel.templateWidth;
            corpedModel.templateHeight = beCopiedModel.templateHeight;
            corpedModel.templateBackgroundImageId = beCopiedModel.templateBackgroundImageId;
            corpedModel.isShowImage = beCopiedModel.isShowImage;
            corpedModel.imageWidth = beCopiedModel.imageWidth;
            corpedModel.imageHeight = beCopiedModel.imageHeight;
            corpedModel.imageLeft = beCopiedModel.imageLeft;
            corpedModel.imageTop = beCopiedModel.imageTop;
            corpedModel.isShowTitle = beCopiedModel.isShowTitle;
            corpedModel.titleWidth = beCopiedModel.titleWidth;
            corpedModel.titleHeight = beCopiedModel.titleHeight;
            corpedModel.titleLeft = beCopiedModel.titleLeft;
            corpedModel.titleTop = beCopiedModel.titleTop;
            corpedModel.titleContent = beCopiedModel.titleContent;
            corpedModel.titleFontSize = beCopiedModel.titleFontSize;
            corpedModel.titleFontColor = beCopiedModel.titleFontColor;
            corpedModel.titleFontFamily = beCopiedModel.titleFontFamily;
            corpedModel.titleFontLineHeight = beCopiedModel.titleFontLineHeight;
            corpedModel.titleFontTextAlignment = beCopiedModel.titleFontTextAlignment;
            corpedModel.titleFontWeight = beCopiedModel.titleFontWeight;
            corpedModel.isShowDate = beCopiedModel.isShowDate;
            corpedModel.dateWidth = beCopiedModel.dateWidth;
            corpedModel.dateHeight = beCopiedModel.dateHeight;
            corpedModel.dateLeft = beCopiedModel.dateLeft;
            corpedModel.dateTop = beCopiedModel.dateTop;
            corpedModel.dateContent = beCopiedModel.dateContent;
            corpedModel.dateFontSize = beCopiedModel.dateFontSize;
            corpedModel.dateFontColor = beCopiedModel.dateFontColor;
            corpedModel.dateFontFamily = beCopiedModel.dateFontFamily;
            corpedModel.dateFontLineHeight = beCopiedModel.dateFontLineHeight;
            corpedModel.dateFontTextAlignment = beCopiedModel.dateFontTextAlignment;
            corpedModel.dateFontWeight = beCopiedModel.dateFontWeight;
            corpedModel.isShowDescription = beCopiedModel.isShowDescription;
            corpedModel.descriptionWidth = beCopiedModel.descriptionWidth;
            corpedModel.descriptionHeight = beCopiedModel.descriptionHeight;
            corpedModel.descriptionLeft = beCopiedModel.descriptionLeft;
            corpedModel.descriptionTop = beCopiedModel.descriptionTop;
            corpedModel.descriptionContent = beCopiedModel.descriptionContent;
            corpedModel.descriptionFontSize = beCopiedModel.descriptionFontSize;
            corpedModel.descriptionFontColor = beCopiedModel.descriptionFontColor;
            corpedModel.descriptionFontFamily = beCopiedModel.descriptionFontFamily;
            corpedModel.descriptionFontLineHeight = beCopiedModel.descriptionFontLineHeight;
            corpedModel.descriptionFontTextAlignment = beCopiedModel.descriptionFontTextAlignment;
            corpedModel.descriptionFontWeight = beCopiedModel.descriptionFontWeight;
            // The inserted template is not returned; callers must fetch it by toDControlId.
            this.insert(corpedModel);

        }
        /// <summary>
        /// The deleted row count is dropped, so deleting a control with no template passes
        /// silently.
        /// </summary>
        internal void deleteByDControlId(int dControlId)
        {
            this.delete(dControlId);
        }
    }
}
