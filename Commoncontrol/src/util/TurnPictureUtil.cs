using System;
using System.Collections.Generic;
using Common.Data;
using Model.dto;

namespace Common.util
{
    public class TurnPictureUtil
    {
        /// <summary>
        /// Carousel images whose file is missing get the default image (full paths).
        /// </summary>
        public static List<TurnPictureImagesDto> setUrlToDefualtSysimg(List<TurnPictureImagesDto> list)
        {
            foreach (TurnPictureImagesDto dto in list)
            {
                dto.url = FileUtil.notExistsShowDefault(dto.url, AppDomain.CurrentDomain.BaseDirectory + Params.ImageNotExists);
            }
            return list;
        }
    }
}
