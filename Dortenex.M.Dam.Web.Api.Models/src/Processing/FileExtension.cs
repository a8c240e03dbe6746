/*
 * File types known to processing, written and read by StringEnumConverter under their member
 * names, such as "Jpg", rather than as numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Dortenex.M.Dam.Web.Api.Models.Processing {
    [JsonConverter(typeof(StringEnumConverter))]
    public enum FileExtension
    {
        /// <summary>
        /// None is 0 and so is the value of an unset field.
        /// </summary>
        None = 0,
        Ai,
        Eps,
        Svg,
        Psd, // Photoshop classic
        Tiff,
        /// <summary>
        /// Tif and Tiff are separate members, as are Jpg and Jpeg, Mpeg and Mpg, and Aif and Aiff,
        /// so each spelling is a distinct value.
        /// </summary>
        Tif,
        Indd, //indesign
        Pdf,
        Key,
        Pptx,
        Ppt,
        Docx,
        Doc,
        Xlsx,
        Xls,
        Csv,
        Rtf,
        Txt,
        Png,
        Jpg,
        Jpeg,
        Idml,
        Gif,
        Mpeg,
        Mpg,
        Flv,
        Mp4,
        Mov,
        Wmv,
        Raw,
        Tga,
        Psb,
        Wav,
        Aif,
        Aiff,
        Mp3,
        Bmp,
        Avi,
        WebM,
        Cr2,
        M4v,
        Srw,
        Raf,
        Orf,
        Nef,
        Erf,
        Dng
    }
}
