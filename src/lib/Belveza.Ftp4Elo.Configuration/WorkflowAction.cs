using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A workflow an import rule starts on the archived document ("Workflow" tab): the ELO
    /// workflow template, the name of the started instance, the condition, the workflow started
    /// instead when that fails, the rights of the instance and per-node user changes.
    /// </summary>
    [Serializable]
    public class WorkflowAction : CloningBase<WorkflowAction>
    {
        private WorkflowActionChangeCollection m_changes = new WorkflowActionChangeCollection();

        public WorkflowAction()
        {
        }

        public WorkflowActionMethod Method { get; set; }

        /// <summary>
        /// The name of the ELO workflow template.
        /// </summary>
        public string TemplateName { get; set; }

        /// <summary>
        /// The expression for the name of the started workflow.
        /// </summary>
        public string InstanceName { get; set; }

        /// <summary>
        /// The expression that decides whether the workflow is started; empty means always.
        /// </summary>
        public string Condition { get; set; }

        /// <summary>
        /// The name of the workflow started from ErrWorkflowTemplateName when this one cannot be.
        /// </summary>
        public string ErrWorkflowName { get; set; }

        public string ErrWorkflowTemplateName { get; set; }

        /// <summary>
        /// The access rights (ELO ACL) of the started workflow.
        /// </summary>
        public string RightMask { get; set; }

        /// <summary>
        /// The nodes of the template whose user is replaced in the started workflow.
        /// </summary>
        public WorkflowActionChangeCollection Changes
        {
            get { return m_changes; }
            set { m_changes = value ?? new WorkflowActionChangeCollection(); }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(InstanceName) ? TemplateName : InstanceName;
        }
    }

    /// <summary>
    /// One node of a workflow template whose user (and the user taking over when that user
    /// fails) the WorkflowAction sets.
    /// </summary>
    [Serializable]
    public class WorkflowActionChange : CloningBase<WorkflowActionChange>
    {
        public WorkflowActionChange()
        {
        }

        /// <summary>
        /// The id of the node in the template.
        /// </summary>
        public int NodeId { get; set; }

        public string User { get; set; }

        public string FailUser { get; set; }
    }

    /// <summary>
    /// The workflow actions of an import rule.
    /// </summary>
    [Serializable]
    public class WorkflowActionCollection : BindingList<WorkflowAction>
    {
        public WorkflowActionCollection()
        {
        }
    }

    /// <summary>
    /// The node changes of a WorkflowAction.
    /// </summary>
    [Serializable]
    public class WorkflowActionChangeCollection : BindingList<WorkflowActionChange>
    {
        public WorkflowActionChangeCollection()
        {
        }
    }
}
