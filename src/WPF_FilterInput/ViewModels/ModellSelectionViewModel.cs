using System.Collections.Generic;
using System.Linq;
using Carbon.Enums;
using Carbon.WPF_ViewModelBase;
using MergedLookupLibrary.DataModels;
using MobileLookupData.Enums;

namespace Carbon.WPF_FilterInput.ViewModels
{
	/// <summary>
	/// The model choice of one make: each model group (parent) followed by its models, then the
	/// models outside any group, limited to the chosen vehicle classes (all when none is given).
	/// Ticking a group ticks its models; clearing a model clears its group, ticking the last one
	/// ticks it.
	/// </summary>
	public class ModellSelectionViewModel : ViewModelBase
	{
		private bool updating;

		public ModellSelectionViewModel(Make make, List<ModelWrapper> selectedModels, List<VehicleClasses> selectedVehicleClasses)
		{
			Make = make;
			var chosenKeys = new HashSet<string>();
			foreach (var selected in selectedModels ?? new List<ModelWrapper>())
			{
				if (selected.NEWModel != null)
				{
					chosenKeys.Add(selected.NEWModel.MMesaKey);
				}
				if (selected.ModelGroupOfParent != null && selected.TypeEnum == ModelTypeEnum.Parent)
				{
					chosenKeys.UnionWith(selected.ModelGroupOfParent.Where(x => x.NEWModel != null).Select(x => x.NEWModel.MMesaKey));
				}
			}
			var classModels = make.GetModels()
				.Where(c => selectedVehicleClasses == null || selectedVehicleClasses.Count == 0 || selectedVehicleClasses.Contains(EnumConverter.ToVehicleClass(c.MMesaKey)))
				.SelectMany(c => c.GetModels()).ToList();
			var grouped = new HashSet<Model>();
			foreach (var group in make.GetModelGroup() ?? new List<ModelGroup>())
			{
				var children = group.GetModels().Where(classModels.Contains).ToList();
				if (children.Count == 0)
				{
					continue;
				}
				var parent = new ModelWrapper(ModelTypeEnum.Parent) { DisplayName = group.DisplayValue, NEWModel = new Model(group) };
				var childWrappers = children.Select(m => CreateChild(m, parent, chosenKeys)).ToList();
				parent.ModelGroupOfParent = childWrappers;
				parent.IsChecked = chosenKeys.Contains(group.MMesaKey) || childWrappers.All(x => x.IsChecked);
				childWrappers.ForEach(x => x.ModelGroupOfParent = childWrappers);
				Models.Add(parent);
				Models.AddRange(childWrappers);
				grouped.UnionWith(children);
			}
			Models.AddRange(classModels.Where(m => !grouped.Contains(m)).Select(m => CreateChild(m, null, chosenKeys)));
			Models.ForEach(x => x.OnIsChecked = OnModelChecked);
		}

		public Make Make { get; }
		public List<ModelWrapper> Models { get; } = new List<ModelWrapper>();

		private static ModelWrapper CreateChild(Model model, ModelWrapper parent, HashSet<string> chosenKeys)
		{
			return new ModelWrapper(ModelTypeEnum.Child)
			{
				DisplayName = model.DisplayValue,
				NEWModel = model,
				Parent = parent,
				IsChecked = chosenKeys.Contains(model.MMesaKey) || (parent != null && chosenKeys.Contains(parent.NEWModel.MMesaKey))
			};
		}

		private void OnModelChecked(bool isChecked, List<ModelWrapper> group, ModelWrapper parent)
		{
			if (updating || group == null)
			{
				return;
			}
			updating = true;
			if (parent == null)
			{
				// A group was (un)ticked: its models follow.
				group.ForEach(x => x.IsChecked = isChecked);
			}
			else
			{
				parent.IsChecked = group.All(x => x.IsChecked);
			}
			updating = false;
		}

		/// <summary> The choice as the filter keeps it: ticked groups, and ticked models outside a ticked group. </summary>
		public List<ModelWrapper> GetSelectedModels()
		{
			return Models.Where(x => x.IsChecked && (x.TypeEnum == ModelTypeEnum.Parent || x.Parent == null || !x.Parent.IsChecked)).ToList();
		}
	}
}
