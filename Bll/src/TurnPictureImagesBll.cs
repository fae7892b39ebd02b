namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Model.dto;
    using Dal;

    /// <summary>
    /// The images of a carousel element; idx gives their order.
    /// </summary>
    public class TurnPictureImagesBll
    {
        readonly TurnPictureImagesDal turnPictureImagesDal = new TurnPictureImagesDal();
        readonly DControlEventBll dControlEventBll = new DControlEventBll();

        /// <summary>
        /// The element's images in order, each with its stored image's url.
        /// </summary>
        public List<TurnPictureImagesDto> getByDControlId(int dControlId)
        {
            return turnPictureImagesDal.getByDControlId(dControlId);
        }

        public TurnPictureImages insert(TurnPictureImages entity)
        {
            return turnPictureImagesDal.insert(entity);
        }

        public TurnPictureImages update(TurnPictureImages entity)
        {
            turnPictureImagesDal.update(entity);
            return entity;
        }

        public int delete(int id)
        {
            return turnPictureImagesDal.delete(id);
        }

        /// <summary>
        /// Saves the element's images in the order of the list: each row takes its place in the
        /// list as idx.
        /// </summary>
        public void updateByDControlId(DControl dControl, List<TurnPictureImagesDto> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].dControlId = dControl.id;
                list[i].idx = i + 1;
                update(list[i]);
            }
        }

        internal int deleteByDControlId(int dControlId)
        {
            return turnPictureImagesDal.deleteByDControlId(dControlId);
        }

        /// <summary>
        /// Copies the images of one element onto another; each copied image takes its own events
        /// along, and the element's events that copyFromDControlId already copied under the old
        /// image's id are dropped.
        /// </summary>
        internal void copyFromDControlId(int fromDControlId, int toDControlId)
        {
            foreach (TurnPictureImagesDto image in getByDControlId(fromDControlId))
            {
                TurnPictureImages newImage = new TurnPictureImages();
                newImage.dControlId = toDControlId;
                newImage.storageImageId = image.storageImageId;
                newImage.isLink = image.isLink;
                newImage.idx = image.idx;
                newImage.storageImageTitle = image.storageImageTitle;
                insert(newImage);
                dControlEventBll.deleteByDControlIdRelatedParam(toDControlId, image.id);
                dControlEventBll.copyFromTurnPictureImagesId(fromDControlId, image.id, newImage);
            }
        }
    }
}
