/*
 * Wraps an ExportJob that may be null and answers questions about it, falling back to null, false
 * or, for visibility, true when there is no job. Apart from the highlight flag, which only this
 * assembly can set, all state lives in the job.
 */
using System.Collections.Generic;

public sealed class ModelWrapper {
        private readonly ExportJob job;
        private bool highlighted;

        public ModelWrapper(ExportJob job) {
            this.job = job;
        }

        public ExportJob GetModel() {
            return this.job;
        }

        public bool HasModel() {
            return this.job != null;
        }

        public bool IsHighlighted() {
            return this.highlighted;
        }

        internal void SetHighlighted(bool value) {
            this.highlighted = value;
        }

        public LongId? GetStatus() {
            return this.job?.Kind;
        }

        public string GetCode() {
            return this.job?.Destination;
        }

        public string GetName() {
            return this.job?.Name;
        }

        /// <summary>
        /// A missing job or revision gives null; otherwise the long revision is cast to LongId.
        /// </summary>
        public LongId? GetStatusById() {
            long? id = this.job?.Revision;
            if (!id.HasValue) {
                return default(LongId?);
            }
            return new LongId?((LongId)id.GetValueOrDefault());
        }

        public bool IsBlocked() {
            return this.job?.RequiresUpload() ?? false;
        }

        public bool IsLocked() {
            return this.job?.RequiresPreview() ?? false;
        }

        public bool HasSpecialFlag() {
            // A null job or null Items both give false.
            return this.job?.Items?.Contains(Flag.Special) ?? default(bool);
        }

        public bool IsVisible() {
            return this.job?.GetOverwriteExisting() ?? true;
        }

        /// <summary>
        /// Each check returns false before the job's keep-history setting decides; HasModel has
        /// already ruled out a null job by then.
        /// </summary>
        public bool CanOpen() {
            if (!this.HasModel()) {
                return false;
            }

            if (this.HasSpecialFlag()) {
                return false;
            }

            if (this.IsLocked()) {
                return false;
            }

            return this.job.GetKeepHistory();
        }

        public bool IsEnabled() {
            return this.job?.GetIsLocked() ?? false;
        }

        public IReadOnlyList<PluginFeature> GetDisciplines() {
            return this.job?.Outputs;
        }

        public bool HasDisciplines() {
            return this.job?.Outputs != null;
        }

        public bool HasDiscipline(PluginFeature feature) {
            // Collab counts as present even with no job or no outputs.
            if (feature == PluginFeature.Collab) {
                return true;
            }

            return this.job?.Outputs?.Contains(feature) ?? false;
        }

        /// <summary>
        /// Does nothing when there is no job; replace is passed through to ApplyOutputs.
        /// </summary>
        public void SetDisciplines(List<PluginFeature> features, bool replace) {
            this.job?.ApplyOutputs(features, replace);
        }
}
