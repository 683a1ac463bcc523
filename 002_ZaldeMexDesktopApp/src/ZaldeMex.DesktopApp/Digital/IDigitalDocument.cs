/*
 * Contract for an XML-backed document that a Validator checks, that can be marked included, and
 * that exposes its name, type and the values at a given index.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace ZaldeMex.DesktopApp.Digital
{
	internal interface IDigitalDocument
	{
		System.Xml.Linq.XDocument GetDocument();

		bool GetIsIncluded();

		void SetIsIncluded(bool value);

		bool GetIsValid();

		string GetName();

		string Type { get; }

		void Validate(ZaldeMex.Libs.Base.XmlValidation.Validator validator);

		List<string> GetValues(int index);
	}
}
