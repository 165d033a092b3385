using System.Collections.Generic;
using org.apache.pdfbox.pdmodel;
using org.apache.pdfbox.pdmodel.common;
using org.apache.pdfbox.pdmodel.graphics.color;
using org.apache.pdfbox.pdmodel.graphics.xobject;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    partial class CPdfDocument
    {
        /// <summary>
        /// Return the information of every image of a page.
        /// A PDF image has no resolution of its own: it is taken as the image's pixels over the
        /// page size in inches, as for a scanned page filling the page.
        /// </summary>
        /// <param name="page">page</param>
        /// <returns>Resolution, pixel width and height, depth (bits per pixel), mono or colour of each image.</returns>
        private List<ImageInfo> getPageImageInfo(PDPage page)
        {
            List<ImageInfo> infoList = new List<ImageInfo>();
            PDRectangle mediaBox = page.findMediaBox();

            java.util.Iterator images = page.findResources().getImages().values().iterator();
            while (images.hasNext())
            {
                PDXObjectImage image = (PDXObjectImage)images.next();
                PDColorSpace colorSpace = image.getColorSpace();
                int components = (colorSpace == null) ? 1 : colorSpace.getNumberOfComponents();

                infoList.Add(new ImageInfo(
                    (int)System.Math.Round(image.getWidth() * 72.0 / mediaBox.getWidth()),
                    (int)System.Math.Round(image.getHeight() * 72.0 / mediaBox.getHeight()),
                    image.getBitsPerComponent() * components,
                    image.getWidth(),
                    image.getHeight(),
                    (components > 1) ? ImageInfo.COLOR_COLOR : ImageInfo.COLOR_MONO));
            }
            return infoList;
        }
    }
}
