/*
 * Holds the Revit category, family and type ids and a preview bitmap for one tree node; either
 * constructor fills them, and the plain get/set properties let callers change them later.
 */
using System.Drawing;
using Autodesk.Revit.DB;


namespace QuabeNia.Revit.Extentions.Common.Controls
{
	public class TreeNodeTagInfo
	{
		private ElementId _categoryId;
		private Bitmap _previewImage;
		private ElementId _typeId;
		private ElementId _familyId;

		/// <summary>
		/// Neither constructor sets this, so it stays false until a caller assigns it.
		/// </summary>
		public bool NoImage { get; set; }

        /// <summary>
        /// Leaves the family id null, for nodes that have only a category and a type.
        /// </summary>
        public TreeNodeTagInfo(ElementId catId, ElementId typeId, Bitmap image)
        {
            _categoryId = catId;
            _typeId = typeId;
            _previewImage = image;
        }

        /// <summary>
        /// The family id comes second, before the type id.
        /// </summary>
        public TreeNodeTagInfo(ElementId catId,ElementId famId, ElementId typeId, Bitmap image)
        {
            _categoryId = catId;
            _typeId = typeId;
            _familyId = famId;
            _previewImage = image;
        }

        public ElementId TypeId
		{
			get
			{
				return _typeId;
			}
			set
			{
				_typeId = value;
			}
		}

		public ElementId FamilyId
		{
			get
			{
				return _familyId;
			}
			set
			{
				_familyId = value;
			}
		}

		public Bitmap PreviewImage
		{
			get
			{
				return _previewImage;
			}
			set
			{
				_previewImage = value;
			}
		}
		
		public ElementId CategoryId
		{
			get
			{
				return _categoryId;
			}
			set
			{
				_categoryId = value;
			}
		}


	}
}
