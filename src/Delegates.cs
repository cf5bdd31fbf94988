namespace IAP_Download_USART
{
    // Callbacks that the worker threads hand to Invoke/BeginInvoke to reach the UI thread.
    public delegate void SetTextCallback(string text);
    public delegate void SetNumCallback(int num);
    public delegate void SetBoolCallback(bool value);
    public delegate void VOIDSetTextCallback();
    public delegate void MessageBoxShow(string msg);
}
