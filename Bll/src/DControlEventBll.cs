/*
 * Stores and copies the events attached to controls, where each event belongs to a dControlId and
 * may be narrowed further by screenCfgId and relatedParam. Queries and deletes go straight to
 * DControlEventDal. The copy methods read the source events and insert field-by-field copies under
 * a new control id. copyFromTurnPictureImagesId copies only the events whose relatedParam matches
 * the source image and points each copy at the target image and that image's control.
 */
namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    public class DControlEventBll
    {
        DControlEventDal dControlEventDal = new DControlEventDal();

        public List<DControlEvent> getByDControlId(int dControlId)
        {
            return dControlEventDal.getByDControlId(dControlId);
        }
        
        public List<DControlEvent> getByDControlIdRelatedParam(int dControlId, int relatedParam)
        {
            // Matches on both the control and relatedParam, so events of the same control with
            // other relatedParam values are left out.
            return dControlEventDal.getByDControlIdRelatedParam(dControlId, relatedParam);
        }

        public DControlEvent update(DControlEvent dControlEvent)
        {
            dControlEventDal.update(dControlEvent);
            return dControlEvent;
        }

        public DControlEvent insert(DControlEvent dControlEvent)
        {
            return dControlEventDal.insert(dControlEvent);
        }

        public DControlEvent getByScreenCfgIdRelatedParam(int dControlId,int screenCfgId, int relatedParam,int endScore = 0)
        {
            // endScore defaults to 0 when the caller omits it and is passed on with the other
            // three keys.
            return dControlEventDal.getByScreenCfgIdRelatedParam( dControlId, screenCfgId, relatedParam,endScore);
        }

        public int deleteByScreenCfgId(int screenCfgId)
        {
            // Removes every event tied to the screen configuration, whichever control it belongs
            // to.
            return dControlEventDal.deleteByScreenCfgId(screenCfgId);
        }

        internal int deleteByDControlId(int dControlId)
        {
            return dControlEventDal.deleteByDControlId(dControlId);
        }

        /// <summary>
        /// 从一个控件拷贝出其相关的事件
        /// </summary>
        /// <param name="fromControlId"></param>
        /// <param name="toControlId"></param>
        internal void copyFromDControlId(int fromControlId, int toControlId)
        {
            // The whole list is loaded before any insert, so copying a control onto itself adds
            // each event once instead of reading back its own copies.
            List<DControlEvent> list = getByDControlId(fromControlId);
            foreach(DControlEvent source in list)
            {
                insertByCopy(source,toControlId);//复制
            }
        }

        internal void copyFromTurnPictureImagesId(int fromDControlId, int fromTurnPictureImagesId, TurnPictureImages toTurnPictureImages)
        {
            // Events are matched on both the source control and the source image id, so events of
            // other images on the same control are not copied.
            List<DControlEvent> list = getByDControlIdRelatedParam(fromDControlId,fromTurnPictureImagesId);
            foreach (DControlEvent source in list)
            {
                // relatedParam is changed on the loaded source object before copying, because
                // insertByCopy takes relatedParam from the source.
                source.relatedParam = toTurnPictureImages.id;
                // The copy goes to the control that owns the target image, not to fromDControlId.
                insertByCopy(source, toTurnPictureImages.dControlId);//复制
            }
        }

        private void insertByCopy(DControlEvent source, int toControlId)
        {
            // Building a new object keeps the source id out of the copy; dControlId comes from the
            // argument, and every other listed field, including screenCfgId, the link settings and
            // all three message codes, is copied as is.
            DControlEvent newEntity = new DControlEvent();
            newEntity.dControlId = toControlId;
            newEntity.screenCfgId = source.screenCfgId;
            newEntity.linkToPageId = source.linkToPageId;
            newEntity.isDialogLink = source.isDialogLink;
            newEntity.showInWhichCFrame = source.showInWhichCFrame;
            newEntity.messageCode = source.messageCode;
            newEntity.messageCodeOut = source.messageCodeOut;
            newEntity.releaseDialogSendMessageCode = source.releaseDialogSendMessageCode;
            newEntity.relatedParam = source.relatedParam;
            insert(newEntity);
        }

        public int deleteByDControlIdRelatedParam(int dControlId,  int relatedParam)
        {
            return dControlEventDal.deleteByDControlIdRelatedParam(dControlId,  relatedParam);
        }
    }
}
