/*
 * Tracks a single busy indicator. Each change is first sent through UJS; then the local IsActive
 * and OperationText are updated and the current page is asked to re-render. Every method that
 * changes state first runs UCircuit.VerifyExclusiveActive.
 */
using System;
using CommonHelpers.WASM;

namespace TELRENEX {
    public static class UBusyState {
        public static bool IsActive { get; private set; } = false;
        public static string OperationText { get; private set; } = null;
        public static Func<string, string> OperationTextDecorator { get; set; } = null;
        
        
        public static void Activate(string operationText, bool allowOpCancellation = true) {
            UCircuit.VerifyExclusiveActive();
            
            UJS.Invoke<string>("BusyState_Activate", DecorateOperationText(operationText), allowOpCancellation);
            
            // Stores the undecorated text, and only after the UJS call returns, so a call that
            // throws leaves the state inactive.
            OperationText = operationText;
            IsActive = true;
            UApplication.PageStateHasChanged();
        }
        
        
        public static void SetOperationText(string operationText, bool allowOpCancellation = true) {
            UCircuit.VerifyExclusiveActive();
            
            // Only the displayed text changes; OperationText keeps the value set by Activate.
            UJS.Invoke("BusyState_SetOperationText", DecorateOperationText(operationText), allowOpCancellation);
        }
        
        
        public static void NotifyOpAbandoned(bool deactivate = true) {
            UCircuit.VerifyExclusiveActive();

            UJS.Invoke("BusyState_NotifyOpAbandoned", deactivate);
            // The UJS call is made even when the indicator is not active, and local state is
            // cleared whenever it is active.
            if (IsActive) DeactivateComplete();
        }
        
        
        public static bool Deactivate() {
            UCircuit.VerifyExclusiveActive();
                
            // Returns false without any UJS call when the indicator is already inactive.
            if (!IsActive) return false;
            
            UJS.Invoke("BusyState_Deactivate");
            DeactivateComplete();

            return true;
        }
        
        
        public static void VerifyActive() {
            if (!IsActive)
                throw new ArgumentException("Busy appearance is unexpectedly not in active state.");
        }
        
        public static void VerifyNotActive() {
            if (IsActive)
                throw new ArgumentException("Busy appearance is unexpectedly in active state.");
        }
        
        
        public static string DecorateOperationText(string baseOperationText) {
            baseOperationText = baseOperationText.ToWebText();
            
            var decorator = OperationTextDecorator;
            // Without a decorator, " …" is appended. For example, "Saving" becomes "Saving …" if
            // ToWebText leaves it unchanged.
            return decorator != null ? decorator(baseOperationText) : baseOperationText + " …";
        }

        
        static void DeactivateComplete() {
            OperationText = null;
            IsActive = false;
            UApplication.PageStateHasChanged();
        }
    }
}
