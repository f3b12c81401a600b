/*
 * Collects the document masks an import rule refers to, lets the user choose which to synchronize
 * and with which schema, and then rebuilds each matching doc-type definition's property list.
 * CollectCandidates merges references by trimmed mask name, ignoring case. The dialog edits those
 * candidate objects through a bound grid and exposes the checked ones plus the ECM flag.
 * Synchronize resolves a schema per candidate and builds properties from the rule's mappings, and
 * optionally from the repository mask and its aspects. It keys each property as alias|aspect|name
 * so that repository entries override local ones, then replaces the definition's property
 * collection and appends any new definition to the rule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
	/// <summary>
	/// Modal picker over the sync candidates; the grid is bound to the candidate instances
	/// themselves, so ticking Sync or changing Schema writes straight into them.
	/// </summary>
	internal sealed class DocTypeSyncDialog : XtraForm
	{
		private readonly CheckEdit m_chkCompareWithEcm;
		private readonly BindingList<DocTypeSyncCandidate> m_candidates;
		private readonly GridControl m_grid;
		private readonly GridView m_view;
		private readonly SimpleButton m_btnOk;
		private readonly SimpleButton m_btnCancel;

		public DocTypeSyncDialog(IEnumerable<DocTypeSyncCandidate> candidates, bool canCompareWithEcm)
		{
			m_chkCompareWithEcm = new CheckEdit();
			m_grid = new GridControl();
			m_view = new GridView();
			m_btnOk = new SimpleButton();
			m_btnCancel = new SimpleButton();
			// ToList enumerates the source once; the binding list holds the same candidate
			// references, but later changes to the source sequence do not show up.
			m_candidates = new BindingList<DocTypeSyncCandidate>(candidates.ToList());

			Text = "Synchronize doc types";
			StartPosition = FormStartPosition.CenterParent;
			MinimumSize = new Size(760, 420);
			Size = new Size(900, 520);

			// The lookup shows enum member names and stores their int values, taken from the table
			// built by CreateEnumTable, so the Schema cell round-trips to the DocTypeSchema
			// property.
			RepositoryItemLookUpEdit schemaEditor = new RepositoryItemLookUpEdit()
			{
				DisplayMember = "Name",
				ValueMember = "Value",
				DataSource = CreateEnumTable(typeof(DocTypeSchema)),
				NullText = string.Empty
			};
			schemaEditor.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Schema"));

			m_chkCompareWithEcm.Dock = DockStyle.Top;
			m_chkCompareWithEcm.Properties.Caption = "Compare with/Load from ECM system";
			// Without a usable connection the box is both unchecked and disabled, so
			// CompareWithEcm can only return true when the caller allowed it.
			m_chkCompareWithEcm.Checked = canCompareWithEcm;
			m_chkCompareWithEcm.Enabled = canCompareWithEcm;
			m_chkCompareWithEcm.ToolTip = canCompareWithEcm
				? "Loads existing mask information from the connected ELO repository before applying the synchronized definition."
				: "Offline mode: no ECM repository connection is available for comparison.";

			// No new-item row, so the user can only edit the candidates passed in, never add rows.
			m_view.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
			m_view.OptionsView.ShowGroupPanel = false;
			// The field names must match DocTypeSyncCandidate property names for the grid binding
			// to resolve them.
			m_view.Columns.AddVisible("Selected", "Sync");
			m_view.Columns.AddVisible("MaskName", "Mask / doc type");
			m_view.Columns.AddVisible("Source", "Source");
			GridColumn schemaColumn = m_view.Columns.AddVisible("Schema", "Schema");
			schemaColumn.ColumnEdit = schemaEditor;

			m_grid.Dock = DockStyle.Fill;
			m_grid.DataSource = m_candidates;
			m_grid.MainView = m_view;
			m_grid.RepositoryItems.Add(schemaEditor);

			m_btnOk.Text = "Synchronize";
			m_btnOk.DialogResult = DialogResult.OK;
			m_btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_btnOk.Size = new Size(110, 32);
			// Positions are computed from ClientSize after Size is set, and the right/bottom
			// anchor keeps both buttons at the same distance from the right edge when the form is
			// resized.
			m_btnOk.Location = new Point(ClientSize.Width - 240, 10);

			m_btnCancel.Text = "Cancel";
			m_btnCancel.DialogResult = DialogResult.Cancel;
			m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_btnCancel.Size = new Size(110, 32);
			m_btnCancel.Location = new Point(ClientSize.Width - 120, 10);

			PanelControl bottomPanel = new PanelControl()
			{
				Dock = DockStyle.Bottom,
				Width = ClientSize.Width,
				Height = 52,
				BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder
			};
			bottomPanel.Controls.Add(m_btnOk);
			bottomPanel.Controls.Add(m_btnCancel);

			// WinForms docks controls from the last added to the first, so the checkbox takes the
			// top and the panel the bottom before the grid fills what remains; reordering these
			// adds changes the layout.
			Controls.Add(m_grid);
			Controls.Add(bottomPanel);
			Controls.Add(m_chkCompareWithEcm);

			// Enter confirms and Esc cancels through the buttons' DialogResult values.
			AcceptButton = m_btnOk;
			CancelButton = m_btnCancel;
		}

		public bool CompareWithEcm => m_chkCompareWithEcm.Checked;
		/// <summary>
		/// Builds a new list on each call, keeping only ticked rows whose mask name is not blank.
		/// </summary>
		public IReadOnlyList<DocTypeSyncCandidate> SelectedCandidates => m_candidates.Where(i => i.Selected && !string.IsNullOrWhiteSpace(i.MaskName)).ToList();

		/// <summary>
		/// Produces one row per enum member: Name from ToString and Value from its integer value,
		/// which are the display and value members of the schema lookup.
		/// </summary>
		private static System.Data.DataTable CreateEnumTable(Type enumType)
		{
			System.Data.DataTable table = new System.Data.DataTable();
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Value", typeof(int));

			foreach (object value in Enum.GetValues(enumType))
				table.Rows.Add(new object[] { value.ToString(), Convert.ToInt32(value) });

			return table;
		}
	}

	/// <summary>
	/// Selected starts true, so every collected mask is ticked by default, and AutomaticDetection
	/// leaves the final schema to ResolveSchema.
	/// </summary>
	internal sealed class DocTypeSyncCandidate
	{
		public bool Selected { get; set; } = true;
		public string MaskName { get; set; }
		public string MaskGuid { get; set; }
		public string Source { get; set; }
		public DocTypeSchema Schema { get; set; } = DocTypeSchema.AutomaticDetection;
		/// <summary>
		/// When set, BuildLocalProperties also turns the rule's meta mappings into properties for
		/// this mask.
		/// </summary>
		public bool IncludeMetaMappings { get; set; }
		public bool IsChildDocType { get; set; }
		/// <summary>
		/// Filled by CollectCandidates with every business object mapping that names this mask;
		/// each one is later expanded into typed properties.
		/// </summary>
		public List<BusinessObjectMapping> BusinessObjectMappings { get; } = new List<BusinessObjectMapping>();
	}

	/// <summary>
	/// Summary of one synchronized definition; AppliedSchema is the schema after resolution, never
	/// the raw request.
	/// </summary>
	internal sealed class DocTypeSyncResult
	{
		public string MaskName { get; set; }
		public bool IsNew { get; set; }
		public int PropertyCount { get; set; }
		public DocTypeSchema AppliedSchema { get; set; }
	}

	internal static class DocTypeSyncService
	{
		/// <summary>
		/// The dictionary and the local function merge every reference to the same mask into one
		/// candidate, so a mask used both as doc type and by business objects appears once.
		/// </summary>
		public static List<DocTypeSyncCandidate> CollectCandidates(ImportRule importRule)
		{
			Dictionary<string, DocTypeSyncCandidate> map = new Dictionary<string, DocTypeSyncCandidate>(StringComparer.OrdinalIgnoreCase);

			void AddMaskReference(string maskName, string maskGuid, string source, Action<DocTypeSyncCandidate> configure = null)
			{
				// Blank names add nothing, so a rule without a doc type or child doc type just
				// contributes no candidate for it.
				if (string.IsNullOrWhiteSpace(maskName))
					return;

				// The first reference creates the candidate and fixes its casing and GUID; later
				// references with another casing or spacing reuse it, and business object
				// references never supply a GUID.
				if (!map.TryGetValue(maskName.Trim(), out DocTypeSyncCandidate candidate))
				{
					candidate = new DocTypeSyncCandidate()
					{
						MaskName = maskName.Trim(),
						MaskGuid = maskGuid
					};

					// Pre-filling the schema from an existing definition of the same name lets the
					// dialog show the schema already in use instead of automatic detection.
					if (importRule.DocTypes != null)
					{
						DocTypeDefinition existing = importRule.DocTypes.FirstOrDefault(i => string.Equals(i.Name, candidate.MaskName, StringComparison.OrdinalIgnoreCase));
						if (existing != null)
							candidate.Schema = existing.DocTypeSchema;
					}

					map.Add(candidate.MaskName, candidate);
				}

				// Sources accumulate as a comma list without repeats; for example "Child doc type"
				// followed by "Business object: Order" gives "Child doc type, Business object:
				// Order", and a repeated source is not added again.
				candidate.Source = string.IsNullOrWhiteSpace(candidate.Source)
					? source
					: string.Join(", ", candidate.Source.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries).Concat(new[] { source }).Distinct(StringComparer.OrdinalIgnoreCase));

				// Runs on every reference, including merged ones, so one candidate can carry both
				// flags and several business object mappings.
				configure?.Invoke(candidate);
			}

			AddMaskReference(importRule.DocType, importRule.DocTypeGUID, "Import rule meta mappings", i => i.IncludeMetaMappings = true);
			AddMaskReference(importRule.ChildDocType, importRule.ChildDocTypeGUID, "Child doc type", i => i.IsChildDocType = true);

			// A null mapping collection counts as empty.
			foreach (BusinessObjectMapping mapping in importRule.BusinessObjectMappings ?? Enumerable.Empty<BusinessObjectMapping>())
			{
				if (string.IsNullOrWhiteSpace(mapping.MaskName))
					continue;

				string source = string.IsNullOrWhiteSpace(mapping.BusinessObjectName)
					? "Business object mapping"
					: "Business object: " + mapping.BusinessObjectName;

				AddMaskReference(mapping.MaskName, null, source, i => i.BusinessObjectMappings.Add(mapping));
			}

			// Returned sorted by mask name, ignoring case.
			return map.Values.OrderBy(i => i.MaskName, StringComparer.OrdinalIgnoreCase).ToList();
		}

		/// <summary>
		/// Handles each candidate independently: find or create the definition, optionally read the
		/// repository mask, resolve the schema, gather properties, then replace the definition's
		/// property list.
		/// </summary>
		public static List<DocTypeSyncResult> Synchronize(ImportRule importRule, IEnumerable<DocTypeSyncCandidate> candidates, bool compareWithEcm, Belveza.Runtime.Wrappers.ELOIndexServerBS.ELOIXWrapper ixWrapper)
		{
			List<DocTypeSyncResult> results = new List<DocTypeSyncResult>();

			foreach (DocTypeSyncCandidate candidate in candidates ?? Enumerable.Empty<DocTypeSyncCandidate>())
			{
				if (string.IsNullOrWhiteSpace(candidate.MaskName))
					continue;

				DocTypeDefinition target = importRule.DocTypes?.FirstOrDefault(i => string.Equals(i.Name, candidate.MaskName, StringComparison.OrdinalIgnoreCase));
				bool isNew = target == null;
				DocTypeDefinition docType = target ?? new DocTypeDefinition() { Name = candidate.MaskName };

				// The repository is read only when comparison is requested and a wrapper exists; a
				// failed read yields null, which then behaves exactly like offline mode.
				EloixClient.IndexServer.DocMask docMask = compareWithEcm && ixWrapper != null ? TryReadDocMask(ixWrapper, candidate.MaskName) : null;
				DocTypeSchema effectiveSchema = ResolveSchema(candidate.Schema, docType.DocTypeSchema, docMask);

				// Local properties go in first and repository ones second, so a repository entry
				// replaces a local one only when alias, aspect and name all match ignoring case; a
				// local "Inv.Total" has key "Inv||Total" and is kept beside an aspect line keyed
				// with the aspect id.
				Dictionary<string, DocTypeProperty> properties = new Dictionary<string, DocTypeProperty>(StringComparer.OrdinalIgnoreCase);

				foreach (DocTypeProperty property in BuildLocalProperties(importRule, candidate, effectiveSchema))
					properties[GetPropertyKey(property)] = property;

				if (docMask != null)
				{
					foreach (DocTypeProperty property in BuildEcmProperties(ixWrapper, docMask, effectiveSchema))
						properties[GetPropertyKey(property)] = property;
				}

				docType.DocTypeSchema = effectiveSchema;
				// A fresh collection replaces the old one, so properties that are not regenerated
				// here are dropped from the definition.
				docType.Properties = new DocTypePropertyCollection(docType);

				// Aspect-bound properties come first, ordered by alias, then plain properties;
				// ties are ordered by name.
				foreach (DocTypeProperty property in properties.Values.OrderBy(i => string.IsNullOrWhiteSpace(i.AspectAliasName) ? 1 : 0).ThenBy(i => i.AspectAliasName, StringComparer.OrdinalIgnoreCase).ThenBy(i => i.Name, StringComparer.OrdinalIgnoreCase))
					docType.Properties.Add(property);

				// New definitions are appended only after their properties are complete.
				if (isNew)
					importRule.DocTypes.Add(docType);

				results.Add(new DocTypeSyncResult()
				{
					MaskName = docType.Name,
					IsNew = isNew,
					PropertyCount = docType.Properties.Count,
					AppliedSchema = docType.DocTypeSchema
				});
			}

			return results;
		}

		/// <summary>
		/// Meta mappings are included only for the candidate flagged with IncludeMetaMappings and
		/// are always typed as text; business object mappings take their type from the mapped
		/// business object property, and a later entry with the same key overwrites an earlier one.
		/// </summary>
		private static IEnumerable<DocTypeProperty> BuildLocalProperties(ImportRule importRule, DocTypeSyncCandidate candidate, DocTypeSchema schema)
		{
			Dictionary<string, DocTypeProperty> properties = new Dictionary<string, DocTypeProperty>(StringComparer.OrdinalIgnoreCase);

			if (candidate.IncludeMetaMappings)
			{
				foreach (MetaMapping mapping in importRule.MetaMappings ?? Enumerable.Empty<MetaMapping>())
				{
					// A null mapping or blank destination yields an unnamed property, which
					// AddOrUpdate discards.
					ParsedDestination parsed = ParseDestination(mapping?.Destination);
					DocTypeProperty property = CreateProperty(parsed, schema, GeneralPropertyType.Text);
					AddOrUpdate(properties, property);
				}
			}

			foreach (BusinessObjectMapping objectMapping in candidate.BusinessObjectMappings)
			{
				// When the ObjectID is missing or does not resolve, businessObject is null and
				// every property mapping of this object is skipped below.
				BusinessObject businessObject = objectMapping.ObjectID.HasValue ? importRule.BusinessObjects?.GetById(objectMapping.ObjectID.Value) : null;

				foreach (BusinessObjectPropertyMapping propertyMapping in objectMapping.PropertyMappings ?? Enumerable.Empty<BusinessObjectPropertyMapping>())
				{
					// Only mappings with both a property id and an export target can produce a
					// property.
					if (!propertyMapping.PropertyID.HasValue || string.IsNullOrWhiteSpace(propertyMapping.ExportMapping))
						continue;

					BusinessObjectProperty businessObjectProperty = businessObject?.Properties?.GetById(propertyMapping.PropertyID.Value);

					if (businessObjectProperty == null)
						continue;

					ParsedDestination parsed = ParseDestination(propertyMapping.ExportMapping);
					DocTypeProperty property = CreateProperty(parsed, schema, TranslateBusinessPropertyType(businessObjectProperty.Type));
					AddOrUpdate(properties, property);
				}
			}

			return properties.Values;
		}

		/// <summary>
		/// Two independent blocks: the first reads the classic mask lines by mask name, the second
		/// reads the lines of every associated aspect; an exception ends only its own block and
		/// keeps whatever was already added.
		/// </summary>
		private static IEnumerable<DocTypeProperty> BuildEcmProperties(Belveza.Runtime.Wrappers.ELOIndexServerBS.ELOIXWrapper ixWrapper, EloixClient.IndexServer.DocMask docMask, DocTypeSchema schema)
		{
			Dictionary<string, DocTypeProperty> properties = new Dictionary<string, DocTypeProperty>(StringComparer.OrdinalIgnoreCase);

			try
			{
				Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects.ELODocMask gen1Mask = ixWrapper.ReadMask(docMask.name);

				foreach (Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects.ELODocMaskLine line in gen1Mask.Lines ?? Enumerable.Empty<Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects.ELODocMaskLine>())
				{
					DocTypeProperty property = CreateProperty(new ParsedDestination() { Name = line.Name }, schema, TranslateEloType(Convert.ToString(line.Type), schema));
					AddOrUpdate(properties, property);
				}
			}
			catch
			{
			}

			try
			{
				if (docMask.aspectAssocs != null)
				{
					// Caches aspects by id so an aspect shared by several associations is checked
					// out only once.
					Dictionary<int, EloixClient.IndexServer.Aspect> aspectCache = new Dictionary<int, EloixClient.IndexServer.Aspect>();

					foreach (var assoc in docMask.aspectAssocs)
					{
						if (!aspectCache.TryGetValue(assoc.Value.aspectId, out EloixClient.IndexServer.Aspect aspect))
						{
							aspect = ixWrapper.IndexServer.checkoutAspect(assoc.Value.aspectId.ToString(), EloixClient.IndexServer.AspectC.mbAll, EloixClient.IndexServer.LockC.NO);
							aspectCache[assoc.Value.aspectId] = aspect;
						}

						foreach (var line in aspect.lines)
						{
							// The association key becomes the alias and the aspect id the aspect
							// name, which gives these properties a different key from classic mask
							// lines that carry only a name.
							DocTypeProperty property = CreateProperty(new ParsedDestination()
							{
								AspectAliasName = assoc.Key,
								AspectName = Convert.ToString(aspect.id),
								Name = Convert.ToString(line.Value.key)
							}, schema, TranslateEloType(Convert.ToString(line.Value.type), schema));

							AddOrUpdate(properties, property);
						}
					}
				}
			}
			catch
			{
			}

			return properties.Values;
		}

		/// <summary>
		/// Any exception during checkout is turned into null, so callers treat an unreadable or
		/// unknown mask like no repository at all.
		/// </summary>
		private static EloixClient.IndexServer.DocMask TryReadDocMask(Belveza.Runtime.Wrappers.ELOIndexServerBS.ELOIXWrapper ixWrapper, string maskName)
		{
			try
			{
				return ixWrapper.IndexServer.checkoutDocMask(maskName, EloixClient.IndexServer.DocMaskC.mbAll, EloixClient.IndexServer.LockC.NO);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Precedence is the explicit request, then the existing definition's schema, then
		/// detection; for example, with both set to automatic, a mask with aspect associations
		/// gives Gen2, a mask without any gives Gen1, and no mask gives Generic.
		/// </summary>
		private static DocTypeSchema ResolveSchema(DocTypeSchema requestedSchema, DocTypeSchema existingSchema, EloixClient.IndexServer.DocMask docMask)
		{
			if (requestedSchema != DocTypeSchema.AutomaticDetection)
				return requestedSchema;

			if (existingSchema != DocTypeSchema.AutomaticDetection)
				return existingSchema;

			if (IsGeneration2(docMask))
				return DocTypeSchema.EloGen2;

			if (docMask != null)
				return DocTypeSchema.EloGen1;

			return DocTypeSchema.Generic;
		}

		private static bool IsGeneration2(EloixClient.IndexServer.DocMask docMask)
		{
			if (docMask?.aspectAssocs == null)
				return false;

			// True as soon as the association collection holds at least one entry.
			return docMask.aspectAssocs.Cast<object>().Any();
		}

		private static void AddOrUpdate(IDictionary<string, DocTypeProperty> target, DocTypeProperty property)
		{
			// Unnamed properties are ignored; otherwise the last property with a given key wins.
			if (property == null || string.IsNullOrWhiteSpace(property.Name))
				return;

			target[GetPropertyKey(property)] = property;
		}

		private static string GetPropertyKey(DocTypeProperty property)
		{
			// Null parts become empty, so a property named only "Total" has the key "||Total".
			return (property.AspectAliasName ?? string.Empty) + "|" + (property.AspectName ?? string.Empty) + "|" + (property.Name ?? string.Empty);
		}

		private static DocTypeProperty CreateProperty(ParsedDestination destination, DocTypeSchema schema, GeneralPropertyType generalType)
		{
			DocTypeProperty property = new DocTypeProperty()
			{
				Name = destination.Name,
				AspectAliasName = destination.AspectAliasName,
				AspectName = destination.AspectName
			};

			ApplyPropertyType(property, schema, generalType);
			return property;
		}

		/// <summary>
		/// The general type is always set, but only the type field of the active schema is filled;
		/// Generic or automatic leave both schema-specific fields untouched.
		/// </summary>
		private static void ApplyPropertyType(DocTypeProperty property, DocTypeSchema schema, GeneralPropertyType generalType)
		{
			property.GeneralPropertyType = generalType;

			switch (schema)
			{
				case DocTypeSchema.EloGen1:
					property.EloGen1PropertyType = TranslateToGen1(generalType);
					break;
				case DocTypeSchema.EloGen2:
					property.EloGen2PropertyType = TranslateToGen2(generalType);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Any business type not listed here becomes text.
		/// </summary>
		private static GeneralPropertyType TranslateBusinessPropertyType(BusinessPropertyType type)
		{
			switch (type)
			{
				case BusinessPropertyType.Integer:
					return GeneralPropertyType.Integer;
				case BusinessPropertyType.Date:
					return GeneralPropertyType.Date;
				case BusinessPropertyType.Decimal:
					return GeneralPropertyType.Decimal;
				case BusinessPropertyType.List:
					return GeneralPropertyType.List;
				default:
					return GeneralPropertyType.Text;
			}
		}

		/// <summary>
		/// Matches substrings of the lowercased type name in a fixed order, so earlier tests win:
		/// "DateTime" hits the time test and "Date" falls through to date, "email" is caught first,
		/// and "DECIMAL" yields Decimal before the integer test; lists stay lists only under Gen1.
		/// </summary>
		private static GeneralPropertyType TranslateEloType(string lineType, DocTypeSchema schema)
		{
			if (string.IsNullOrWhiteSpace(lineType))
				return GeneralPropertyType.Text;

			string value = lineType.Trim().ToLowerInvariant();

			if (value.Contains("email"))
				return GeneralPropertyType.Email;

			if (value.Contains("hyper") || value.Contains("url") || value.Contains("link"))
				return GeneralPropertyType.Link;

			if (value.Contains("datetime") || value.Contains("time"))
				return GeneralPropertyType.DateTime;

			if (value.Contains("date"))
				return GeneralPropertyType.Date;

			if (value.Contains("decimal") || value.Contains("real") || value.Contains("double") || value.Contains("float"))
				return GeneralPropertyType.Decimal;

			if (value.Contains("int") || value.Contains("numeric") || value.Contains("long"))
				return GeneralPropertyType.Integer;

			if (value.Contains("list") || value.Contains("thesaurus"))
				return schema == DocTypeSchema.EloGen1 ? GeneralPropertyType.List : GeneralPropertyType.Text;

			if (value.Contains("longtext") || value.Contains("memo"))
				return GeneralPropertyType.Text;

			return GeneralPropertyType.Text;
		}

		/// <summary>
		/// Gen1 keeps no separate date-time or email type, so DateTime becomes Date, Email becomes
		/// Text and Decimal becomes Float.
		/// </summary>
		internal static EloGen1PropertyType TranslateToGen1(GeneralPropertyType generalType)
		{
			switch (generalType)
			{
				case GeneralPropertyType.Integer:
					return EloGen1PropertyType.Integer;
				case GeneralPropertyType.Date:
				case GeneralPropertyType.DateTime:
					return EloGen1PropertyType.Date;
				case GeneralPropertyType.Decimal:
					return EloGen1PropertyType.Float;
				case GeneralPropertyType.List:
					return EloGen1PropertyType.List;
				case GeneralPropertyType.Email:
					return EloGen1PropertyType.Text;
				case GeneralPropertyType.Link:
					return EloGen1PropertyType.Link;
				case GeneralPropertyType.Text:
				default:
					return EloGen1PropertyType.Text;
			}
		}

		/// <summary>
		/// There is no list case, so List falls to the default and becomes Text under Gen2.
		/// </summary>
		internal static EloGen2PropertyType TranslateToGen2(GeneralPropertyType generalType)
		{
			switch (generalType)
			{
				case GeneralPropertyType.Integer:
					return EloGen2PropertyType.Integer;
				case GeneralPropertyType.Date:
					return EloGen2PropertyType.Date;
				case GeneralPropertyType.DateTime:
					return EloGen2PropertyType.DateTime;
				case GeneralPropertyType.Decimal:
					return EloGen2PropertyType.Float;
				case GeneralPropertyType.Email:
					return EloGen2PropertyType.Email;
				case GeneralPropertyType.Link:
					return EloGen2PropertyType.Link;
				case GeneralPropertyType.Text:
				default:
					return EloGen2PropertyType.Text;
			}
		}

		/// <summary>
		/// Splits the trimmed destination on dots, dropping empty segments: three or more parts
		/// give alias, aspect and name with the rest ignored, two give alias and name, and one
		/// keeps the whole trimmed value, so ".Total" becomes the name ".Total".
		/// </summary>
		private static ParsedDestination ParseDestination(string destination)
		{
			if (string.IsNullOrWhiteSpace(destination))
				return new ParsedDestination();

			string value = destination.Trim();
			string[] parts = value.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

			if (parts.Length >= 3)
			{
				return new ParsedDestination()
				{
					AspectAliasName = parts[0],
					AspectName = parts[1],
					Name = parts[2]
				};
			}

			if (parts.Length == 2)
			{
				return new ParsedDestination()
				{
					AspectAliasName = parts[0],
					Name = parts[1]
				};
			}

			return new ParsedDestination()
			{
				Name = value
			};
		}

		/// <summary>
		/// Carrier for the three parts of a mapping destination before they are copied onto a
		/// DocTypeProperty.
		/// </summary>
		private sealed class ParsedDestination
		{
			public string Name { get; set; }
			public string AspectAliasName { get; set; }
			public string AspectName { get; set; }
		}
	}
}
