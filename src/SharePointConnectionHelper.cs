/*
 * Connects to SharePoint in two ways, both using an Azure credential looked up from the JSON
 * config store by the repository's CredentialId. `Connect` returns a
 * `Belveza.Sharepoint.SharePoint` client whose `ClientContext` drives the list and field methods
 * that take a client. The methods that take a repository run their work inside `WithGraph`, which
 * sets up a fresh Graph helper from the credential. Most Graph methods first turn the
 * environment-expanded SiteUrl into a site id, then act on a list or column by id, blocking on
 * each async call. Results are mapped into the small read-only info classes at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belveza.Ftp4Elo.Configuration.UI;

/// <summary>
/// Blocking with GetAwaiter().GetResult() rethrows the original exception rather than an
/// AggregateException, so callers see Graph and SharePoint errors directly.
/// </summary>
internal static class SharePointConnectionHelper
{
    /// <summary>
    /// Checks run in a fixed order: a null repository, then a blank SiteUrl, then a blank
    /// CredentialId. Only after all three pass is the credential store read. Environment variables
    /// in SiteUrl are expanded when the client is built, so the blank check applies to the
    /// unexpanded text.
    /// </summary>
    public static Belveza.Sharepoint.SharePoint Connect(SharePointRepository repository)
    {
        if (repository == null)
            throw new ArgumentNullException(nameof(repository));

        if (string.IsNullOrWhiteSpace(repository.SiteUrl))
            throw new InvalidOperationException("A SharePoint site URL is required.");

        if (string.IsNullOrWhiteSpace(repository.CredentialId))
            throw new InvalidOperationException("An Azure credential must be selected.");

        // If the store yields no file, or the file has no secrets, the null-conditional chain
        // gives a null clientSecret, which is reported just below.
        Security.CredentialStoreFile credentials = (Security.CredentialStoreFile)JsonConfigStore.GetSingleton().Query<Security.CredentialStoreFile>();
        // Ids are compared ignoring case, so "abc" matches a stored "ABC". If two entries share an
        // id, the first one in store order is used.
        Security.AzureClientSecret clientSecret = credentials?.ClientSecrets?.FirstOrDefault(item =>
            string.Equals(item.Id, repository.CredentialId, StringComparison.OrdinalIgnoreCase));

        if (clientSecret == null)
            throw new InvalidOperationException("The selected Azure credential was not found in the credential store.");

        return new Belveza.Sharepoint.SharePoint(
            Belveza.Sharepoint.AuthMode.AzureADAppOnly,
            null,
            null,
            SysEnvironment.GetInstance().ExpandEnvironment(repository.SiteUrl),
            clientSecret.ApplicationId,
            clientSecret.ClientSecret,
            clientSecret.TenantId,
            clientSecret.PfxFileName,
            clientSecret.PfxPassword,
            clientSecret.PfxFileData);
    }

    /// <summary>
    /// Sites with a null entry or a blank WebUrl are dropped before sorting. The sort key falls
    /// back from DisplayName to Name, and a site with neither sorts first because null sorts first
    /// in string order.
    /// </summary>
    public static IList<SharePointSiteInfo> GetSites(SharePointRepository repository)
    {
        return WithGraph(repository, graphHelper => graphHelper.GetSharepointSites(null)
            .ConfigureAwait(false)
            .GetAwaiter()
            .GetResult()
            .Where(site => site != null && !string.IsNullOrWhiteSpace(site.WebUrl))
            .OrderBy(site => site.DisplayName ?? site.Name)
            .Select(site => new SharePointSiteInfo(site.Id, site.DisplayName ?? site.Name, site.WebUrl))
            .ToList());
    }

    /// <summary>
    /// Because `repository?.SiteUrl` is tested first, a null repository raises
    /// InvalidOperationException here rather than the ArgumentNullException from WithGraph. This
    /// differs from GetLists only in the third argument it passes to GetSharepointLists and in
    /// keeping each list's WebUrl.
    /// </summary>
    public static IList<SharePointDocumentLibraryInfo> TestConnection(SharePointRepository repository)
    {
        if (string.IsNullOrWhiteSpace(repository?.SiteUrl))
            throw new InvalidOperationException("A SharePoint site must be selected.");

        return WithGraph(repository, graphHelper => graphHelper.GetSharepointLists(SysEnvironment.GetInstance().ExpandEnvironment(repository.SiteUrl), false, true)
            .ConfigureAwait(false)
            .GetAwaiter()
            .GetResult()
            .OrderBy(list => list.DisplayName ?? list.Name)
            .Select(list => new SharePointDocumentLibraryInfo(list.Id, list.DisplayName ?? list.Name, list.WebUrl))
            .ToList());
    }

    /// <summary>
    /// Unlike TestConnection, this does not check SiteUrl first, so a blank site is passed straight
    /// to ExpandEnvironment and on to Graph.
    /// </summary>
    public static IList<SharePointListInfo> GetLists(SharePointRepository repository)
    {
        return WithGraph(repository, graphHelper => graphHelper.GetSharepointLists(SysEnvironment.GetInstance().ExpandEnvironment(repository.SiteUrl), false, false)
            .ConfigureAwait(false)
            .GetAwaiter()
            .GetResult()
            .OrderBy(list => list.DisplayName ?? list.Name)
            .Select(list => new SharePointListInfo(list.Id, list.DisplayName ?? list.Name))
            .ToList());
    }

    /// <summary>
    /// The name is checked before any credential or network access. Surrounding spaces are trimmed,
    /// so "  Invoices " creates "Invoices".
    /// </summary>
    public static SharePointDocumentLibraryInfo CreateDocumentLibrary(SharePointRepository repository, string displayName)
    {
        if (string.IsNullOrWhiteSpace(displayName))
            throw new ArgumentException("A document-library name is required.", nameof(displayName));

        return WithGraph(repository, graphHelper =>
        {
            // Creating a library needs the site id, not its URL, so the site is resolved first.
            Microsoft.Graph.Models.Site site = graphHelper.GetSharepointSite(SysEnvironment.GetInstance().ExpandEnvironment(repository.SiteUrl))
                .ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();

            if (site == null || string.IsNullOrWhiteSpace(site.Id))
                throw new InvalidOperationException("Microsoft Graph returned no SharePoint site.");

            // The library is created with the "documentLibrary" template. The returned list
            // supplies the id, name and URL shown to the caller.
            Microsoft.Graph.Models.List library = graphHelper.CreateSharepointLibrary(
                    site.Id,
                    displayName.Trim(),
                    "documentLibrary",
                    null,
                    null)
                .ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();

            return new SharePointDocumentLibraryInfo(library.Id, library.DisplayName ?? library.Name, library.WebUrl);
        });
    }

    /// <summary>
    /// Every Graph-based method goes through here, and a new GraphHelper is built on each call.
    /// Whatever InitializeGraphHelper returns is disposed once the delegate returns or throws. For
    /// that reason each caller materialises its results with ToList inside the delegate rather than
    /// after it.
    /// </summary>
    private static T WithGraph<T>(SharePointRepository repository, Func<Azure.Graph.GraphHelper, T> action)
    {
        if (repository == null)
            throw new ArgumentNullException(nameof(repository));

        Security.CredentialStoreFile credentials = (Security.CredentialStoreFile)JsonConfigStore.GetSingleton().Query<Security.CredentialStoreFile>();
        Security.AzureClientSecret clientSecret = credentials?.ClientSecrets?.FirstOrDefault(item =>
            string.Equals(item.Id, repository.CredentialId, StringComparison.OrdinalIgnoreCase));

        // Unlike Connect, a blank CredentialId is not rejected up front. It simply fails to match
        // a stored credential and ends here.
        if (clientSecret == null)
            throw new InvalidOperationException("Select an Azure credential before connecting.");

        Azure.Graph.GraphHelper graphHelper = new Azure.Graph.GraphHelper();
        using (Security.AzureClientSecretValidationAction.InitializeGraphHelper(graphHelper, clientSecret))
        {
            return action(graphHelper);
        }
    }

    /// <summary>
    /// CSOM pattern: Load only queues the request, and ExecuteQuery makes the single round trip
    /// that fills `lists`. Hidden lists are filtered in memory afterwards. The Guid overload of
    /// SharePointListInfo turns each id into a string.
    /// </summary>
    public static IList<SharePointListInfo> GetLists(Belveza.Sharepoint.SharePoint client)
    {
        var lists = client.Web.Lists;
        client.ClientContext.Load(lists);
        client.ClientContext.ExecuteQuery();
        return lists
            .Where(item => !item.Hidden)
            .OrderBy(item => item.Title)
            .Select(item => new SharePointListInfo(item.Id, item.Title))
            .ToList();
    }

    /// <summary>
    /// A blank list reference returns an empty list without contacting the server.
    /// </summary>
    public static IList<SharePointFieldInfo> GetFields(Belveza.Sharepoint.SharePoint client, string listNameOrId)
    {
        if (string.IsNullOrWhiteSpace(listNameOrId))
            return new List<SharePointFieldInfo>();

        // A value that parses as a Guid is treated as a list id; anything else, such as
        // "Documents", is looked up by title.
        Microsoft.SharePoint.Client.List list = Guid.TryParse(listNameOrId, out Guid listId)
            ? client.Web.Lists.GetById(listId)
            : client.Web.Lists.GetByTitle(listNameOrId);

        // Both loads share one ExecuteQuery. Hidden and read-only fields are then dropped, and the
        // rest are sorted by title.
        client.ClientContext.Load(list);
        client.ClientContext.Load(list.Fields);
        client.ClientContext.ExecuteQuery();

        return list.Fields
            .Where(field => !field.Hidden && !field.ReadOnlyField)
            .OrderBy(field => field.Title)
            .Select(field => new SharePointFieldInfo(field.Id, field.InternalName, field.Title, field.TypeAsString))
            .ToList();
    }

    /// <summary>
    /// The list is loaded before CreateCustomField is called, so a wrong name or id fails at
    /// ExecuteQuery before any field is created.
    /// </summary>
    public static void CreateField(Belveza.Sharepoint.SharePoint client, string listNameOrId, Belveza.Sharepoint.CustomField customField)
    {
        Microsoft.SharePoint.Client.List list = Guid.TryParse(listNameOrId, out Guid listId)
            ? client.Web.Lists.GetById(listId)
            : client.Web.Lists.GetByTitle(listNameOrId);

        client.ClientContext.Load(list);
        client.ClientContext.ExecuteQuery();
        client.CreateCustomField(list, customField);
    }

    /// <summary>
    /// Here listId goes straight into the Graph path as the list segment; it is not matched against
    /// titles. A null response or a null Value becomes an empty result.
    /// </summary>
    public static IList<SharePointFieldInfo> GetFields(SharePointRepository repository, string listId)
    {
        return WithGraph(repository, graphHelper =>
        {
            Microsoft.Graph.Models.Site site = graphHelper.GetSharepointSite(SysEnvironment.GetInstance().ExpandEnvironment(repository.SiteUrl))
                .ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();

            Microsoft.Graph.Models.ColumnDefinitionCollectionResponse columns = graphHelper.GetClient()
                .Sites[site.Id]
                .Lists[listId]
                .Columns
                .GetAsync()
                .ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();

            // `Hidden != true` and `ReadOnly != true` keep columns whose flags are null, so only
            // columns explicitly marked hidden or read-only are excluded.
            return (columns?.Value ?? new List<Microsoft.Graph.Models.ColumnDefinition>())
                .Where(column => column != null && column.Hidden != true && column.ReadOnly != true)
                .OrderBy(column => column.DisplayName ?? column.Name)
                .Select(column => new SharePointFieldInfo(column.Id, column.Name, column.DisplayName ?? column.Name, GetColumnType(column)))
                .ToList();
        });
    }

    /// <summary>
    /// The patch carries only DisplayName, so other column settings are left as they are. The
    /// delegate returns true only because WithGraph needs a result type.
    /// </summary>
    public static void UpdateField(SharePointRepository repository, string listId, string fieldId, string displayName)
    {
        WithGraph(repository, graphHelper =>
        {
            Microsoft.Graph.Models.Site site = graphHelper.GetSharepointSite(SysEnvironment.GetInstance().ExpandEnvironment(repository.SiteUrl))
                .ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();

            graphHelper.GetClient()
                .Sites[site.Id]
                .Lists[listId]
                .Columns[fieldId]
                .PatchAsync(new Microsoft.Graph.Models.ColumnDefinition
                {
                    DisplayName = displayName
                })
                .ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();

            return true;
        });
    }

    /// <summary>
    /// The site is resolved by URL on every call, then the column is deleted by list id and column
    /// id. The true result is discarded.
    /// </summary>
    public static void DeleteField(SharePointRepository repository, string listId, string fieldId)
    {
        WithGraph(repository, graphHelper =>
        {
            Microsoft.Graph.Models.Site site = graphHelper.GetSharepointSite(SysEnvironment.GetInstance().ExpandEnvironment(repository.SiteUrl))
                .ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();

            graphHelper.GetClient()
                .Sites[site.Id]
                .Lists[listId]
                .Columns[fieldId]
                .DeleteAsync()
                .ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();

            return true;
        });
    }

    /// <summary>
    /// The column takes its name, display name and hidden flag from customField. The type-specific
    /// facet is set by the switch below before the column is posted.
    /// </summary>
    public static void CreateField(SharePointRepository repository, string listId, Belveza.Sharepoint.CustomField customField)
    {
        WithGraph(repository, graphHelper =>
        {
            Microsoft.Graph.Models.Site site = graphHelper.GetSharepointSite(SysEnvironment.GetInstance().ExpandEnvironment(repository.SiteUrl))
                .ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();

            Microsoft.Graph.Models.ColumnDefinition column = new Microsoft.Graph.Models.ColumnDefinition
            {
                Name = customField.Name,
                DisplayName = customField.DisplayName,
                Hidden = customField.Hidden
            };

            switch (customField.FieldType)
            {
                // Text columns are created as single-line text and Note columns as multi-line text.
                case Belveza.Sharepoint.CustomFieldType.Text:
                    column.Text = new Microsoft.Graph.Models.TextColumn();
                    break;
                case Belveza.Sharepoint.CustomFieldType.Note:
                    column.Text = new Microsoft.Graph.Models.TextColumn { AllowMultipleLines = true };
                    break;
                case Belveza.Sharepoint.CustomFieldType.Number:
                    column.Number = new Microsoft.Graph.Models.NumberColumn();
                    break;
                case Belveza.Sharepoint.CustomFieldType.User:
                    // AllowMultipleValues on the custom field maps onto Graph's multiple selection
                    // for person or group columns.
                    column.PersonOrGroup = new Microsoft.Graph.Models.PersonOrGroupColumn { AllowMultipleSelection = customField.AllowMultipleValues };
                    break;
                case Belveza.Sharepoint.CustomFieldType.DateTime:
                // Date and DateTime both become a DateTimeColumn with no further settings.
                case Belveza.Sharepoint.CustomFieldType.Date:
                    column.DateTime = new Microsoft.Graph.Models.DateTimeColumn();
                    break;
                case Belveza.Sharepoint.CustomFieldType.Taxonomy:
                    // This throw happens inside WithGraph, after the site lookup has already gone
                    // to Graph.
                    throw new NotSupportedException("Taxonomy fields cannot currently be created through Microsoft Graph.");
                default:
                    // Any other field type is created as a single-line text column.
                    column.Text = new Microsoft.Graph.Models.TextColumn();
                    break;
            }

            graphHelper.GetClient()
                .Sites[site.Id]
                .Lists[listId]
                .Columns
                .PostAsync(column)
                .ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();

            return true;
        });
    }

    /// <summary>
    /// Facets are tested in a fixed order and the first non-null one decides the label. For
    /// example, a Text facet with AllowMultipleLines true gives "Multiline text", while a null or
    /// false value gives "Text". A column with none of these facets is reported as "Other".
    /// </summary>
    private static string GetColumnType(Microsoft.Graph.Models.ColumnDefinition column)
    {
        if (column.Text != null)
            return column.Text.AllowMultipleLines == true ? "Multiline text" : "Text";
        if (column.Number != null)
            return "Number";
        if (column.DateTime != null)
            return "Date/Time";
        if (column.PersonOrGroup != null)
            return "Person or group";
        if (column.Boolean != null)
            return "Yes/No";
        if (column.Choice != null)
            return "Choice";
        if (column.Lookup != null)
            return "Lookup";
        if (column.Currency != null)
            return "Currency";
        if (column.Calculated != null)
            return "Calculated";

        return "Other";
    }
}

/// <summary>
/// Immutable holder filled from a Graph site in GetSites. Name is the display name, falling back to
/// the site's Name.
/// </summary>
internal sealed class SharePointSiteInfo
{
    public SharePointSiteInfo(string id, string name, string url)
    {
        Id = id;
        Name = name;
        Url = url;
    }

    public string Id { get; }
    public string Name { get; }
    public string Url { get; }
}

/// <summary>
/// Immutable holder filled by TestConnection and CreateDocumentLibrary, carrying the list's id,
/// name and web URL.
/// </summary>
internal sealed class SharePointDocumentLibraryInfo
{
    public SharePointDocumentLibraryInfo(string id, string name, string url)
    {
        Id = id;
        Name = name;
        Url = url;
    }

    public string Id { get; }
    public string Name { get; }
    public string Url { get; }
}

/// <summary>
/// Holds a list id as a string, so CSOM Guid ids and Graph string ids fit the same shape.
/// </summary>
internal sealed class SharePointListInfo
{
    /// <summary>
    /// Guid.ToString() uses the default hyphenated "D" format.
    /// </summary>
    public SharePointListInfo(Guid id, string title)
        : this(id.ToString(), title)
    {
    }

    public SharePointListInfo(string id, string title)
    {
        Id = id;
        Title = title;
    }

    public string Id { get; }
    public string Title { get; }
}

/// <summary>
/// Filled from CSOM fields, which give a Guid id, and from Graph columns, which give a string id.
/// Type holds CSOM's TypeAsString or a GetColumnType label.
/// </summary>
internal sealed class SharePointFieldInfo
{
    public SharePointFieldInfo(Guid id, string internalName, string title, string type)
        : this(id.ToString(), internalName, title, type)
    {
    }

    public SharePointFieldInfo(string id, string internalName, string title, string type)
    {
        Id = id;
        InternalName = internalName;
        Title = title;
        Type = type;
    }

    public string Id { get; }
    public string InternalName { get; }
    public string Title { get; }
    public string Type { get; }
}
