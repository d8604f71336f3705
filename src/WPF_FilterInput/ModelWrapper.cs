/*
 * Wraps a data model as a tickable list entry whose background colour follows its type. Each
 * change to the tick raises a change notice. It then hands the new state, the sibling list and the
 * parent to the OnIsChecked callback, so the owner can spread ticks across a group.
 */
using Carbon.Enums;
using Carbon.Helpers;
using Carbon.WPF_ViewModelBase;
using MergedLookupLibrary.DataModels;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Carbon.WPF_FilterInput
{
    public class ModelWrapper : ViewModelBase
    {
        private bool ischecked;

        public Model NEWModel { get; set; }
        /// <summary>
        /// The callback runs on every set, including sets made by code and sets that do not change
        /// the value.
        /// </summary>
        public Action<bool, List<ModelWrapper>, ModelWrapper> OnIsChecked;
        public List<ModelWrapper> ModelGroupOfParent { get; set; }
        public ModelWrapper Parent { get; set; }
        public string DisplayName { get; set; }
        public string DisplayToolTip { get; set; }
        public ModelWrapper(ModelTypeEnum type = ModelTypeEnum.Child)
        {
            TypeEnum = type;

        }
        public bool IsChecked
        {
            get => ischecked; set
            {
                ischecked = value;
                // The change notice lets the model dialog show the ticks that the view model
                // sets, such as the models of a ticked group.
                OnPropertyChanged("IsChecked");
                // If a handler sets IsChecked on the parent or on siblings, their own callbacks
                // run in turn.
                OnIsChecked?.Invoke(value, ModelGroupOfParent, Parent);
            }
        }
        public Brush Background { get => ColorHelper.GetColor(TypeEnum); }
        /// <summary>
        /// The type is fixed at construction, Child by default, so Background never changes for an
        /// instance.
        /// </summary>
        public readonly ModelTypeEnum TypeEnum;
    }

}
