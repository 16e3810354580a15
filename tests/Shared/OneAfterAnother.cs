// Every test project: its test classes run one after another (several share a database, a template domain or a
// registry folder), and Mono 6.8 now and then crashes (SIGSEGV in
// monoeg_g_str_hash) when the classes start side by side.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
