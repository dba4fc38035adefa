/*
 * Returns a Revit document's elements matching a type fixed at construction, delegating each
 * lookup to CollectorUtils.
 */
using Autodesk.Revit.DB;
using QuabeNia.Common.ValueProviders.Interfaces;
using System;
using System.Collections.Generic;
using QuabeNia.ElementUtils;

namespace QuabeNia.BimCore.Services.ElementProviders
{
	public class ElementsProviderOfType : IValueProvider<Document, List<Element>>
	{
		private Type _type;

		public ElementsProviderOfType(Type type)
		{
			_type = type;
		}

		public List<Element> Provide(Document doc)
		{
			// No result is cached, so each call runs the lookup again.
			return CollectorUtils.GetElementsOfCategoryClass(doc, _type);
		}
	}
}
