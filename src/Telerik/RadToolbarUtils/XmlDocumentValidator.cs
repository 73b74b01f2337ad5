using Telerik;

namespace Telerik.RadToolbarUtils
{
	internal class XmlDocumentValidator
	{
		protected string validationMessage = string.Empty;
		
		internal XmlDocumentValidator()
		{
		}

		/// <summary>
		/// Validates the xml doc against a schema and returns a value indicating whether the process was successful
		/// </summary>
		/// <param name="xmlDoc">The xml doc.</param>
		/// <param name="xsdDoc">The xsd doc.</param>
		/// <returns></returns>
		internal bool ValidateDocument(System.Xml.XmlDocument xmlDoc, System.Xml.XmlTextReader xsdDoc)
		{
			// Clearing first keeps a failure from an earlier call from making this call fail.
			this.ClearValidationResult();

			// create the schema collection and add the xsd
			System.Xml.Schema.XmlSchemaCollection schemaCollection = new System.Xml.Schema.XmlSchemaCollection();
			// The empty namespace means the schema is registered for elements with no target
			// namespace.
			schemaCollection.Add("", xsdDoc);

			// validate
			System.Xml.XmlTextReader tr = new System.Xml.XmlTextReader(new System.IO.StringReader(xmlDoc.OuterXml));
			// With no resolver, external DTDs, entities and schema locations are not fetched while
			// reading.
			tr.XmlResolver = null;
			System.Xml.XmlValidatingReader vr = new System.Xml.XmlValidatingReader(tr);
			vr.XmlResolver = null;
			// add the schema collection and register the method for the on validation event
			vr.Schemas.Add(schemaCollection);
			vr.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(this.ValidationErrorHandler);
			// read the doc
			while (vr.Read()){};
			// Validation errors are only raised as nodes are read, so the loop must reach the end
			// before the result is checked.
			vr.Close();

			// return false if validation failed
			return !LastValidationFailed;
		}

		/// <summary>
		/// Returns the validation message of the last validation
		/// </summary>
		public string LastValidationMessage
		{
			get
			{
				return validationMessage;
			}
		}

		/// <summary>
		/// Returns a value indicating whether the last validation failed
		/// </summary>
		public bool LastValidationFailed
		{
			get
			{
				// An empty message means success, so a validation error whose message is empty
				// would not count as a failure.
				return this.validationMessage != string.Empty;
			}
		}

		/// <summary>
		/// Delegate that assigns a validation error message to the validationMessage field
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void ValidationErrorHandler(object sender, System.Xml.Schema.ValidationEventArgs args) 
		{
			// Each new error overwrites the previous one, so only the last error of a run is kept.
			this.validationMessage = args.Message;
		}

		/// <summary>
		/// Clears the result of the lastvalidation 
		/// </summary>
		private void ClearValidationResult()
		{
			this.validationMessage = string.Empty;
		}
	}
}
