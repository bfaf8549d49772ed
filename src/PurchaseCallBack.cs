// Runs after a purchase is paid, or when the in-app purchase screen closes.
public delegate void PurchaseCallBack();
