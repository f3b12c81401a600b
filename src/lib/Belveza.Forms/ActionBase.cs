namespace Belveza.Forms
{
    /// <summary>
    /// Work that a WaitDialog runs off the UI thread. Execute does the work and sets Finished when
    /// it is done; the dialog closes then.
    /// </summary>
    public abstract class ActionBase
    {
        private volatile bool m_finished;

        public abstract void Execute();

        public bool Finished
        {
            get { return m_finished; }
            protected set { m_finished = value; }
        }
    }
}
