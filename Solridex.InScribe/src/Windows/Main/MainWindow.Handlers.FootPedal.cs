using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.FootPedals;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Configure Foot Pedal: the user picks one of the pedals plugged in (the list follows pedals
    /// plugged in or out while it shows), then presses its buttons in turn. A pedal plugged in
    /// without a saved configuration is offered the same configuration on connect
    /// (DeviceConnected).
    /// </summary>
    public partial class MainWindow
    {
        private async Task OnConfigureFootPedalAsync(Session session, Operation operation)
        {
            var cancellationToken = GetSessionCancellationToken();
            try
            {
                var footPedals = FootPedalSubsystem.GetConnectedFootPedals().Select(i => ViewModelFactory.CreateFootPedalViewModel(i)).ToList();
                if (footPedals.Count == 0)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "No Foot Pedal Connected.");
                    return;
                }

                var selectFootPedalViewModel = new SelectFootPedalViewModel
                {
                    FootPedals = new ObservableCollection<FootPedalViewModel>(footPedals),
                    SelectedFootPedal = footPedals[0]
                };
                var footPedal = await AskForFootPedalAsync(selectFootPedalViewModel, cancellationToken);
                if (footPedal == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Foot Pedal Configuration Cancelled.");
                    return;
                }

                var result = await ConfigureFootPedalAsync(footPedal, MainWindowViewModel.UseToggleForFootPedalPlay, this, cancellationToken);
                MainWindowViewModel.UseToggleForFootPedalPlay = result.UseToggleForPlay;
                OperationSubsystem.UpdateOperationStatus(operation, "Foot Pedal Configuration Complete.");
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to configure Foot Pedal.");
                throw;
            }
        }
    }
}
