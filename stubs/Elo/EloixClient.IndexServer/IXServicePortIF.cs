// Stand-in for ELO's .NET index server client (EloixClient.IndexServer): the index server calls
// the program makes, answered from the session's local JSON repository file (stubs/Elo).
using System;
using System.Collections.Generic;
using System.Linq;
using Elo.StandIn;

namespace EloixClient.IndexServer
{
    public interface IXServicePortIF
    {
        ServerInfo getServerInfo();

        /// <summary>
        /// A mask by number, GUID or name; an unknown mask fails.
        /// </summary>
        DocMask checkoutDocMask(string maskId, DocMaskZ docMaskZ, LockZ lockZ);

        /// <summary>
        /// An aspect by id or name; an unknown aspect fails.
        /// </summary>
        Aspect checkoutAspect(string aspectId, AspectZ aspectZ, LockZ lockZ);

        /// <summary>
        /// The first max workflows of the asked type (the repository holds templates only), in
        /// the repository's order; findClose ends the search.
        /// </summary>
        FindResult findFirstWorkflows(FindWorkflowInfo findInfo, int max, WFDiagramZ workflowZ);

        void findClose(string searchId);

        /// <summary>
        /// A workflow template by id or name (ignoring case); an unknown one fails.
        /// </summary>
        WFDiagram checkoutWorkFlow(string flowId, WFTypeZ flowTypeZ, WFDiagramZ workflowZ, LockZ lockZ);
    }

    internal sealed class IndexServerPort : IXServicePortIF
    {
        private readonly IXConnection m_connection;
        private readonly HashSet<string> m_searches = new HashSet<string>();

        internal IndexServerPort(IXConnection connection)
        {
            m_connection = connection;
        }

        public ServerInfo getServerInfo()
        {
            ServerInfoData info = m_connection.Data.ServerInfo;
            return new ServerInfo()
            {
                license = new License()
                {
                    serno = info.Serno ?? string.Empty,
                    nbOfServerLicenses = info.NbOfServerLicenses
                }
            };
        }

        /// <summary>
        /// The docMaskZ and lockZ arguments are ignored in this stub: the mask is never locked and
        /// every member it has is filled, whereas ELO's index server fills only the members the
        /// DocMaskZ selects and locks the mask for a lock mode other than LockC.NO.
        /// </summary>
        public DocMask checkoutDocMask(string maskId, DocMaskZ docMaskZ, LockZ lockZ)
        {
            MaskData mask = m_connection.Data.FindMask(maskId);
            if (mask == null)
                throw new InvalidOperationException("[ELOIX:5023]Mask not found: " + maskId);

            DocMask result = new DocMask()
            {
                name = mask.Name,
                aspectAssocs = new Dictionary<string, AspectAssociation>()
            };
            foreach (KeyValuePair<string, int> assoc in mask.AspectAssocs)
                result.aspectAssocs[assoc.Key] = new AspectAssociation() { aspectId = assoc.Value };
            return result;
        }

        public Aspect checkoutAspect(string aspectId, AspectZ aspectZ, LockZ lockZ)
        {
            RepositoryData data = m_connection.Data;
            int number;
            AspectData aspect = int.TryParse(aspectId, out number) ? data.Aspects.FirstOrDefault(i => i.Id == number) : null;
            aspect = aspect ?? data.Aspects.FirstOrDefault(i => string.Equals(i.Name, aspectId, StringComparison.OrdinalIgnoreCase));
            if (aspect == null)
                throw new InvalidOperationException("[ELOIX:5023]Aspect not found: " + aspectId);

            Aspect result = new Aspect()
            {
                id = aspect.Id,
                lines = new Dictionary<string, AspectLine>()
            };
            foreach (AspectLineData line in aspect.Lines)
                result.lines[line.Key] = new AspectLine() { key = line.Key, type = line.Type };
            return result;
        }

        public FindResult findFirstWorkflows(FindWorkflowInfo findInfo, int max, WFDiagramZ workflowZ)
        {
            RepositoryData data = m_connection.Data;
            IEnumerable<WorkflowData> found = findInfo?.type != null && findInfo.type.bset == WFTypeC.TEMPLATE.bset
                ? data.WorkflowTemplates
                : Enumerable.Empty<WorkflowData>();

            string searchId = Guid.NewGuid().ToString("N");
            lock (m_searches)
                m_searches.Add(searchId);

            return new FindResult()
            {
                searchId = searchId,
                workflows = found.Take(Math.Max(0, max)).Select(ToDiagram).ToArray()
            };
        }

        public void findClose(string searchId)
        {
            lock (m_searches)
                m_searches.Remove(searchId ?? string.Empty);
        }

        /// <summary>
        /// Here flowTypeZ and lockZ are ignored, so only templates are looked up and nothing is
        /// locked, unlike ELO, which checks out the kind of workflow flowTypeZ names and locks it
        /// for a lock mode other than LockC.NO.
        /// </summary>
        public WFDiagram checkoutWorkFlow(string flowId, WFTypeZ flowTypeZ, WFDiagramZ workflowZ, LockZ lockZ)
        {
            RepositoryData data = m_connection.Data;
            int number;
            WorkflowData workflow = int.TryParse(flowId, out number) ? data.WorkflowTemplates.FirstOrDefault(i => i.Id == number) : null;
            workflow = workflow ?? data.WorkflowTemplates.FirstOrDefault(i => string.Equals(i.Name, flowId, StringComparison.OrdinalIgnoreCase));
            if (workflow == null)
                throw new InvalidOperationException("[ELOIX:5023]Workflow not found: " + flowId);

            return ToDiagram(workflow);
        }

        private static WFDiagram ToDiagram(WorkflowData workflow)
        {
            return new WFDiagram()
            {
                name = workflow.Name,
                nodes = workflow.Nodes.Select(i => new WFNode() { id = i.Id, name = i.Name, type = i.Type }).ToArray()
            };
        }
    }
}
