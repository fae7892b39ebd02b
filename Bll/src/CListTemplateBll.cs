/*
 * Business layer for list templates, which are keyed by a dControlId and stored through
 * CListTemplateDal. Most methods pass straight through to the data layer. The copy helpers combine
 * get and insert so that a template can be duplicated, either as-is or onto another dControlId.
 */
using Dal;
using Model;


namespace Bll
{
    public class CListTemplateBll
    {
        /// <summary>
        /// A single data-access instance is created with each business object and used by every
        /// method here.
        /// </summary>
        private readonly CListTemplateDal cListTemplateDal = new CListTemplateDal();

        public CListTemplate insert(CListTemplate entity)
        {
           return  cListTemplateDal.insert(entity);
        }

        /// <summary>
        /// Returns the same entity that was passed in, not a value read back from the data layer,
        /// so callers see exactly what they sent.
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
        /// Reads the template stored under dControlId and inserts that same object again, returning
        /// whatever the data layer's insert gives back; the dControlId is not changed.
        /// </summary>
        internal CListTemplate copyFrom(int dControlId)
        {
            CListTemplate beCopiedModel = this.get(dControlId);
            return insert(beCopiedModel);
        }
        /// <summary>
        /// Copies the template layout from one dControlId onto another by building a new object
        /// rather than reusing the fetched one, so only the fields assigned below carry over.
        /// </summary>
        public void copyFromDControlId(int fromDControlId, int toDControlId)
        {
            CListTemplate beCopiedModel = this.get(fromDControlId);
            // A source control with no template makes the copy a silent no-op, and nothing is
            // inserted for the target.
            if (beCopiedModel == null)
            {
                return;
            }
            CListTemplate copiedModel = new CListTemplate();
            // The copy is keyed to the target control; every other assigned value (size,
            // background, and the image, title, date and description blocks with their positions
            // and fonts) comes from the source.
            copiedModel.dControlId = toDControlId;
            copiedModel.templateWidth = beCopiedModel.templateWidth;
            copiedModel.templateHeight = beCopiedModel.templateHeight;
            copiedModel.templateBackgroundImageId = beCopiedModel.templateBackgroundImageId;
            copiedModel.isShowImage = beCopiedModel.isShowImage;
            copiedModel.imageWidth = beCopiedModel.imageWidth;
            copiedModel.imageHeight = beCopiedModel.imageHeight;
            copiedModel.imageLeft = beCopiedModel.imageLeft;
            copiedModel.imageTop = beCopiedModel.imageTop;
            copiedModel.isShowTitle = beCopiedModel.isShowTitle;
            copiedModel.titleWidth = beCopiedModel.titleWidth;
            copiedModel.titleHeight = beCopiedModel.titleHeight;
            copiedModel.titleLeft = beCopiedModel.titleLeft;
            copiedModel.titleTop = beCopiedModel.titleTop;
            copiedModel.titleContent = beCopiedModel.titleContent;
            copiedModel.titleFontSize = beCopiedModel.titleFontSize;
            copiedModel.titleFontColor = beCopiedModel.titleFontColor;
            copiedModel.titleFontFamily = beCopiedModel.titleFontFamily;
            copiedModel.titleFontLineHeight = beCopiedModel.titleFontLineHeight;
            copiedModel.titleFontTextAlignment = beCopiedModel.titleFontTextAlignment;
            copiedModel.titleFontWeight = beCopiedModel.titleFontWeight;
            copiedModel.isShowDate = beCopiedModel.isShowDate;
            copiedModel.dateWidth = beCopiedModel.dateWidth;
            copiedModel.dateHeight = beCopiedModel.dateHeight;
            copiedModel.dateLeft = beCopiedModel.dateLeft;
            copiedModel.dateTop = beCopiedModel.dateTop;
            copiedModel.dateContent = beCopiedModel.dateContent;
            copiedModel.dateFontSize = beCopiedModel.dateFontSize;
            copiedModel.dateFontColor = beCopiedModel.dateFontColor;
            copiedModel.dateFontFamily = beCopiedModel.dateFontFamily;
            copiedModel.dateFontLineHeight = beCopiedModel.dateFontLineHeight;
            copiedModel.dateFontTextAlignment = beCopiedModel.dateFontTextAlignment;
            copiedModel.dateFontWeight = beCopiedModel.dateFontWeight;
            copiedModel.isShowDescription = beCopiedModel.isShowDescription;
            copiedModel.descriptionWidth = beCopiedModel.descriptionWidth;
            copiedModel.descriptionHeight = beCopiedModel.descriptionHeight;
            copiedModel.descriptionLeft = beCopiedModel.descriptionLeft;
            copiedModel.descriptionTop = beCopiedModel.descriptionTop;
            copiedModel.descriptionContent = beCopiedModel.descriptionContent;
            copiedModel.descriptionFontSize = beCopiedModel.descriptionFontSize;
            copiedModel.descriptionFontColor = beCopiedModel.descriptionFontColor;
            copiedModel.descriptionFontFamily = beCopiedModel.descriptionFontFamily;
            copiedModel.descriptionFontLineHeight = beCopiedModel.descriptionFontLineHeight;
            copiedModel.descriptionFontTextAlignment = beCopiedModel.descriptionFontTextAlignment;
            copiedModel.descriptionFontWeight = beCopiedModel.descriptionFontWeight;
            // The result of the insert is discarded, so callers get no handle on the new record.
            this.insert(copiedModel);

        }
        internal void deleteByDControlId(int dControlId)
        {
            this.delete(dControlId);
        }
    }
}
